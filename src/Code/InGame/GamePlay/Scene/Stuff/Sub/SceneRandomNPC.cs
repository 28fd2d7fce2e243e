/*
 * Replaces a placeholder scene object with an NPC prefab, then destroys the placeholder. On first
 * creation it shuffles the shared random NPC ID array and takes the first ID not already in the
 * game's used list. It adds that ID to the list, so later placeholders pick a different NPC. On
 * later loads it reuses the ID saved in the placeholder's RandomTargetCreateVo. The NPC is
 * parented and placed like the placeholder, and it takes the placeholder's ID as its unique
 * marker.
 */
using System;
using System.Linq;
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Scene.Stuff.Sub
{
    public class SceneRandomNPC : ScenePassiveCreateStuffBasic
    {
        protected override void Initialize(bool _isFirstTimeCreate)
        {
            var vo = this.mVo as RandomTargetCreateVo;

            // Fallback kept when every ID in the array is already in the used list, because the
            // loop then never assigns.
            var npcMetaID = "NPC01";
            if (_isFirstTimeCreate)
            {
                GeneralUtils.ShuffleArray(GlobalConfig.RANDOM_NPC_META_ID_ARRAY);
                foreach (var randomNpcID in GlobalConfig.RANDOM_NPC_META_ID_ARRAY)
                {
                    if (VoManger.instance.gameVo.alreadyUsedNpcIDList.Contains(randomNpcID))
                        continue;
                    npcMetaID = randomNpcID;
                    VoManger.instance.gameVo.alreadyUsedNpcIDList.Add(randomNpcID);
                    break;
                }
            }
            else
            {
                npcMetaID = vo.targetPrefabID;
            }

            var npcPrefab = CopyEngineFacade.RES.GetRes<GameObject>(MetaPrefabPath.instance.GetPath(npcMetaID));
            var npc = Instantiate(npcPrefab);
            npc.transform.parent = this.transform.parent;
            npc.transform.position = this.transform.position;
            var npcActorHolder = npc.GetComponent<NPCObjectHolder>();
            npcActorHolder.isPreRoomZombie = true;
            //使用标记作为npc的唯一ID
            npcActorHolder.uniqueMarker = this.ID;
            // Saved so the next non-first load rebuilds the same NPC; it is read from the spawned
            // holder rather than from the chosen ID.
            vo.targetPrefabID = npcActorHolder.metaID;
            Destroy(this.gameObject);

        }

        protected override BuildingStuffVoBasic CreateNewVo()
        {
            return new RandomTargetCreateVo();
        }

        protected override string GetSubID()
        {
            return this.ID + "_R";
        }
    }
}
