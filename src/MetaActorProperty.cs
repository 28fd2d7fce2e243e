/*
 * A ScriptableObject asset, made from the Meta/ActorProperty menu, that holds an actor's facing,
 * speed, collision, chase, view and attack values.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Meta/ActorProperty")]
public class MetaActorProperty : ScriptableObject {

    [Tooltip("美术素材中角色的朝向")]
    public GlobalConfig.DIRECTION_2D originalFaceTo;

    [Tooltip("移动的速度")]
    public float moveSpeed = 0;
    

    [Tooltip("检测是否碰撞的区域")]
    public float hitPhysicTestRange = 0f;

    [Tooltip("追击的视野范围,0为无限")]
    public float chaseRange = 0;

    [Tooltip("视线范围,0为无限")]
    public float viewRange = 0;

    public float attackRange = 0f;
    public int attackValue = 1;
}
