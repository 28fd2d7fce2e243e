/*
 * Serializable record of one hit: who attacked, the damage value and whether it was critical.
 */
using UnityEngine;

[System.Serializable]
public class HitInfoData {
	[Tooltip("产生攻击的人")]
	public GameObject attacker;
	[Tooltip("攻击力")]
	public int attackValue;
	[Tooltip("是否为暴击")]
	public bool isCriticalHit;
	public HitInfoData() {
	
	}
}
