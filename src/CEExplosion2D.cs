/*
 * Breaks an object into its child Rigidbody2D pieces and cleans it up afterwards. Initialize links
 * each piece's CEExplosion2DChild back to this parent, and Explode pushes every piece away from
 * explosionPoint. Each piece calls OnChildExplodeFinish once it has settled and faded. When all
 * pieces have reported, the object is destroyed or returned to the pool.
 */
using UnityEngine;

public class CEExplosion2D : CERecyclableObject
{
    public Transform explosionPoint;
    public float force;
    public bool isNotUseObjectPool;

    private Rigidbody2D[] mAllSubRig2dChildArray;
    private int mCurrentFinishChildNum;

    protected override void Initialize()
    {
        // Every child Rigidbody2D must also carry a CEExplosion2DChild, or SetParent below is
        // called on null.
        mAllSubRig2dChildArray = GetComponentsInChildren<Rigidbody2D>();

        //目前不能自定义child类，用预制件属性覆盖
        foreach (var childRig2d in mAllSubRig2dChildArray)
        {
            var explosionChild = childRig2d.gameObject.GetComponent<CEExplosion2DChild>();
            explosionChild.SetParent(this);
            DoInitialzieEachChild(explosionChild);
        }
    }

    protected virtual void DoInitialzieEachChild(CEExplosion2DChild child)
    {
        
    }

    public void Explode()
    {
        // Resetting the counter keeps finish reports from an earlier explosion of a pooled object
        // from counting toward this one.
        mCurrentFinishChildNum = 0;
        foreach (var childRig2d in mAllSubRig2dChildArray)
        {
            DoExplodeEachPiece(childRig2d);
        }
    }

    private void DoExplodeEachPiece(Rigidbody2D _piece)
    {
        Vector3 direction = _piece.transform.position - explosionPoint.position;
        // The impulse points from explosionPoint through the piece: a piece at (3,4) with the
        // point at (0,0) and force 10 gets (6,8). A piece sitting exactly on the point gets no
        // push, because its normalized direction is zero.
        _piece.AddForce(direction.normalized * force, ForceMode2D.Impulse);
    }

    public void OnChildExplodeFinish()
    {
        mCurrentFinishChildNum++;
        // The object is released only after the last piece has reported in.
        if (mCurrentFinishChildNum >= mAllSubRig2dChildArray.Length)
        {
            if (isNotUseObjectPool)
            {
                Destroy(gameObject);
            }
            else
            {
                GeneralUtils.CERecylseToPool(gameObject);
            }
        }
    }
}
