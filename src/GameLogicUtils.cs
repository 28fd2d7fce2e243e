/*
 * Game-rule helpers built on 2D raycasts and player data. HitTargetWithRange casts left and right
 * from a point and gives one shared HitInfoData to each matching tagged object reached before a
 * Wall. GetTipsTextByPlayerStatus maps the player's blood, hunger and energy ratios to one of
 * eight localized tips. CreateZombieWaveOnScene shows a warning effect and drops three or four
 * zombies beside the player at a spot that passes isDropPosAvailable.
 */
using UnityEngine;

public static class GameLogicUtils
{
    /// <summary>
    /// Chooses which tags a hit affects: BAD_MAN hits BadGuy, while GOOD_MAN hits GoodGuy and
    /// RoadBlock.
    /// </summary>
    public enum HIT_TYPE
    {
        GOOD_MAN,
        BAD_MAN,
    }
    public static void HitTargetWithRange(Vector3 _posV3, float _range, GameObject _attacker, int _attackValue,
        HIT_TYPE _hitType)
    {
        Vector2 _searchPosV2 = new Vector2(_posV3.x, _posV3.y);

        int _layerMask = 0;
        CEAttribute.SetAttribute(ref _layerMask, LayerMask.NameToLayer("PhysicStaicBlock"));
        CEAttribute.SetAttribute(ref _layerMask, LayerMask.NameToLayer("PhysicItemBlock"));
        CEAttribute.SetAttribute(ref _layerMask, LayerMask.NameToLayer("Actor"));

        // This one HitInfoData object goes to every target hit, in both directions.
        HitInfoData _hitInfo = new HitInfoData();
        _hitInfo.attacker = _attacker;
        _hitInfo.attackValue = _attackValue;

        // Two casts of the same length cover the range on each side, and each stops separately at
        // its own first Wall.
        DoHitTargetWithRange(_searchPosV2, Vector2.right, _range, _layerMask, _hitInfo, _hitType);
        DoHitTargetWithRange(_searchPosV2, Vector2.left, _range, _layerMask, _hitInfo, _hitType);
    }

    private static void DoHitTargetWithRange(Vector2 _searcePosV2, Vector2 _dirV2, float _range, int _searchLayer,
        HitInfoData _hitInfo, HIT_TYPE _hitType)
    {
        // Physics2D returns the hits nearest first, so breaking on the first Wall keeps targets
        // behind it from being hit, whatever the hit type.
        RaycastHit2D[] hitArray = Physics2D.RaycastAll(_searcePosV2, _dirV2, _range, _searchLayer);
        for (int i = 0; i < hitArray.Length; i++)
        {
            string collTag = hitArray[i].transform.tag;
            bool isNeedCallFunc = false;
            if (collTag == "Wall")
            {
                break;
            }
            else if (_hitType == HIT_TYPE.BAD_MAN)
            {
                if (collTag == "BadGuy")
                {
                    isNeedCallFunc = true;
                }
            }
            else if (_hitType == HIT_TYPE.GOOD_MAN)
            {
                if (collTag == "GoodGuy" ||
                    collTag == "RoadBlock")
                {
                    isNeedCallFunc = true;
                }
            }

            if (isNeedCallFunc)
            {
                // A matching hit without IAttackableObject is only logged, and the scan goes on to
                // later hits.
                IAttackableObject _attakableObj =
                    hitArray[i].transform.GetComponent<IAttackableObject>();
                if (_attakableObj != null)
                {
                    _attakableObj.OnReceiveHitInfo(_hitInfo);
                }
                else
                {
                    Debug.Log("Found hit taget in range but at have IAttackableObject sp attach");
                }
            }
        }
    }

    public static string GetTipsTextByPlayerStatus()
    {
        PlayerProperty _property = VoManger.instance.playerVo.property;
        float _bloodRatio = (float) _property.currentBlood / (float) _property.maxBlood;
        float _hungryRatio = (float) _property.currentHungry / (float) _property.maxHungry;
        float _energyRatio = (float) _property.currentEnergy / (float) _property.maxEnergy;
        float _lv = 0.5f;
        string key;
        // The branches act like binary digits: key number = 1, plus 4 if blood is below 0.5, plus
        // 2 if hunger is, plus 1 if energy is. Example: blood 30/100, hunger 80/100 and energy
        // 40/100 give 1+4+0+1, so PlayerStatus_6. A ratio of exactly 0.5 counts as high. A NaN
        // ratio from 0/0 fails every comparison and lands in PlayerStatus_8.
        if (_bloodRatio >= _lv && _hungryRatio >= _lv && _energyRatio >= _lv)
        {
            key = "PlayerStatus_1";
        }else if (_bloodRatio >= _lv && _hungryRatio >= _lv && _energyRatio < _lv)
        {
            key = "PlayerStatus_2";
        }else if (_bloodRatio >= _lv && _hungryRatio < _lv && _energyRatio >= _lv)
        {
            key = "PlayerStatus_3";
        }else if (_bloodRatio >= _lv && _hungryRatio < _lv && _energyRatio < _lv)
        {
            key = "PlayerStatus_4";
        }else if (_bloodRatio < _lv && _hungryRatio >= _lv && _energyRatio >= _lv)
        {
            key = "PlayerStatus_5";
        }else if (_bloodRatio < _lv && _hungryRatio >= _lv && _energyRatio < _lv)
        {
            key = "PlayerStatus_6";
        }else if (_bloodRatio < _lv && _hungryRatio < _lv && _energyRatio >= _lv)
        {
            key = "PlayerStatus_7";
        }
        else
        {
            key = "PlayerStatus_8";
        }

        return CopyEngineFacade.I18N.GetText(key);
    }

    private const float DROP_ADD_ABS_POS_X = 10;
    public static void CreateZombieWaveOnScene()
    {
        GameObject _fxPrefab = CopyEngineFacade.RES.GetRes<GameObject>("Prefab/FX/ZombieComing/ZombieComing");
        GameObject _canvasGO = GameObject.Find("Canvas/GUIEffectRoot");
        if(_canvasGO != null)
            Object.Instantiate(_fxPrefab, _canvasGO.transform);
        
        string[] _metaIDArray = new[] {"Z007", "Z008", "Z009"};
        // Integer Random.Range excludes its maximum, so the count is 3 or 4.
        int _dropZombieCount = Random.Range(3, 5);

        // One side is picked at random. If it fails, the opposite side is tried once; if both
        // fail, nothing spawns, though the warning effect has already been shown.
        int _tryDropDir = Random.value > 0.5f ? 1 : -1;
        Vector3 _basePosV3 = PlayerObjectHolder.self.transform.position;
        Vector3 _dropPosV3 = _basePosV3;
        _dropPosV3.x = _basePosV3.x + (DROP_ADD_ABS_POS_X * _tryDropDir);

        if (!isDropPosAvailable(_basePosV3, _dropPosV3))
        {
            _dropPosV3.x = _basePosV3.x - (DROP_ADD_ABS_POS_X * _tryDropDir);
        }

        if (!isDropPosAvailable(_basePosV3, _dropPosV3))
        {
            return;
        }
        
        for (var i = 0; i < _dropZombieCount; i++)
        {
            // Each zombie draws its own metaID, and all of them are placed at the same drop point.
            string _metaID = GeneralUtils.GetRandomElementInArray(_metaIDArray);
            GameObject _zombiePrefab =
                CopyEngineFacade.RES.GetRes<GameObject>(MetaPrefabPath.instance.GetPath(_metaID));
            GameObject _zombieGO = Object.Instantiate(_zombiePrefab);
            _zombieGO.transform.position = _dropPosV3;
        }
    }

    /// <summary>
    /// A spot passes when static-block ground lies below it within DROP_ADD_ABS_POS_X, that ground
    /// is within 0.5 of the player's y, and the line toward the player meets no static block other
    /// than one tagged Wall.
    /// </summary>
    private static bool isDropPosAvailable(Vector3 _playerPosV3, Vector3 _posV3)
    {
        int _layerMask = 0;
        CEAttribute.SetAttribute(ref _layerMask, LayerMask.NameToLayer("PhysicStaicBlock"));
        RaycastHit2D _hit2D = Physics2D.Raycast(new Vector2(_posV3.x, _posV3.y), Vector2.down,
            DROP_ADD_ABS_POS_X, _layerMask);
        if (_hit2D.collider == null)
        {
            return false;
        }

        // Example: with player y 2.0, ground hit at y 1.7 gives 0.3 and is accepted; ground at 1.2
        // gives 0.8 and is rejected.
        if (Mathf.Abs(_playerPosV3.y - _hit2D.point.y) > 0.5f)
        {
            return false;
        }

        // Aims from the spot toward the player. Spots sit DROP_ADD_ABS_POS_X away horizontally, so
        // this cast length reaches back to the player's x.
        Vector2 _dirV2 = _playerPosV3.x - _posV3.x > 0 ? Vector2.right : Vector2.left;
        RaycastHit2D _blockHit2D = Physics2D.Raycast((Vector2)_posV3, _dirV2,
            DROP_ADD_ABS_POS_X, 1 << LayerMask.NameToLayer("PhysicStaicBlock"));
        if (_blockHit2D && _blockHit2D.collider != null)
        {
            if (_blockHit2D.collider.tag != "Wall")
            {
                return false;
            }
        }

        return true;
    }
}
