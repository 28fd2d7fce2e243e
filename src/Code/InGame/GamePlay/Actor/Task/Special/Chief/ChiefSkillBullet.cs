/*
 * A thrown projectile with a fixed throw strength of 11 and no torque. On its first collision it
 * clones BulletPrefab from the pool at its own position, passes the stored thrower on as the
 * attacker, explodes the group and destroys itself. BulletPrefab must carry a MolotovBulletGroup.
 */
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Task.Special.Chief
{
	public class ChiefSkillBullet : MonoBehaviour, IThrowableObject
	{
		public GameObject BulletPrefab;

		private GameObject mThrower;

		private bool mIsExploded;

		public float throwStrength
		{
			get { return 11f; }
		}

		public float torqueStrength
		{
			get { return 0; }
		}

		public GameObject thrower
		{
			set { mThrower = value; }
		}
		
		private void OnCollisionEnter2D(Collision2D coll)
		{
			// Several contacts in one physics step burst the bomb only once.
			if (mIsExploded)
				return;
			mIsExploded = true;
			MolotovBulletGroup bulletGroup = GeneralUtils.CECloneFromPool(BulletPrefab, transform.position).GetComponent<MolotovBulletGroup>();
			bulletGroup.attacker = mThrower;
			bulletGroup.Explode();
			Destroy(gameObject);
		}
	}
	
}
