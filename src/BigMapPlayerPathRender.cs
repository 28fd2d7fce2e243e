/*
 * Draws the player's remaining route as a LineRenderer polyline from the player's position through
 * the path tiles not yet reached, and marks the last tile with the TargetPos child. RenderPath
 * starts tracking, and Update advances an index each time the player comes within 0.1 of the
 * current tile centre. Stop clears the line and hides the marker.
 */
using UnityEngine;

public class BigMapPlayerPathRender : MonoBehaviour
{

    private bool mIsRenderPath;
    private LineRenderer mLineRender;
    private Transform mPlayer;
    private int mMoveIndex;
    private CEIntVector2[] mPaths;
    private Transform mTargetPos;

    // Use this for initialization
    void Start()
    {
        mLineRender = GetComponent<LineRenderer>();
        mLineRender.positionCount = 0;
        mTargetPos = transform.Find("TargetPos");
        mTargetPos.gameObject.SetActive(false);
    }

    public void RenderPath(Transform _player, CEIntVector2[] _paths)
    {
        mPlayer = _player;
        mPaths = _paths;
        mIsRenderPath = true;
        mMoveIndex = 0;
        mTargetPos.gameObject.SetActive(true);
        // The marker sits on the last path entry, the destination tile.
        mTargetPos.position = BigMapUtils.GetTileCenterPos(_paths[_paths.Length - 1].x, _paths[_paths.Length - 1].y);
    }

    public void Stop()
    {
        mIsRenderPath = false;
        mLineRender.positionCount = 0;
        mTargetPos.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!mIsRenderPath)
        {
            return;
        }

        //当前目标点世界坐标
        Vector3 targetPos = BigMapUtils.GetTileCenterPos(mPaths[mMoveIndex].x, mPaths[mMoveIndex].y);
        //当前玩家世界坐标
        Vector3 playerPos = mPlayer.position;
        //如果已经到达目标点, 那么更新目标点
        if (Vector3.Distance(targetPos, playerPos) <= 0.1f)
        {
            // The index moves by at most one tile per frame.
            mMoveIndex++;
        }

        //如果已经移动到终点, 结束渲染
        if (mMoveIndex >= mPaths.Length)
        {
            Stop();
            return;
        }

        // One slot for the player plus every tile from mMoveIndex on. With 4 path tiles and index
        // 1, the line has 4 points: the player, then tiles 1, 2 and 3.
        Vector3[] renderPos = new Vector3[mPaths.Length - mMoveIndex + 1];
        renderPos[0] = playerPos;
        for (int i = 0; i < renderPos.Length - 1; ++i)
        {
            renderPos[i + 1] = BigMapUtils.GetTileCenterPos(mPaths[mMoveIndex + i].x, mPaths[mMoveIndex + i].y);
        }

        mLineRender.positionCount = renderPos.Length;
        mLineRender.SetPositions(renderPos);
    }
}
