/*
 * Molotov burst group that copies its attacker onto each child fragment as that fragment is
 * initialized.
 */
using UnityEngine;

public class MolotovBulletGroup : CEExplosion2D {
    [HideInInspector]
	public GameObject attacker;

    protected override void DoInitialzieEachChild(CEExplosion2DChild child)
    {
        MolotovBullet bullet = (MolotovBullet)child;
        bullet.attacker = this.attacker;
    }
}
