/*
 * Lazily loads building templates from Config/TemplatePool, then parses every room tile's key into
 * styleID and size before any lookup; GetBuildingTemplate returns the first template with the
 * given name.
 */
using UnityEngine;

public class MetaBuildingTemplateConfig {

    private static MetaBuildingTemplateConfig mInstance;

    public MetaBuildingTemplate[] allMapInfoList;

    public static MetaBuildingTemplateConfig instance {
        get {
            if (mInstance == null) {
                mInstance = new MetaBuildingTemplateConfig();
                TextAsset textAsset = Resources.Load<TextAsset>("Config/TemplatePool");
                mInstance = JsonUtility.FromJson<MetaBuildingTemplateConfig>(textAsset.text);
                mInstance.Initialize();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Runs once from instance; afterwards each room's styleID and size come from its key,
    /// replacing whatever the JSON held for those fields.
    /// </summary>
    public void Initialize() {
        foreach(MetaBuildingTemplate template in allMapInfoList) {
            foreach(MetaBuildingTemplateRoomInfo info in template.allTileInfoList) {
                info.AnyliseKey();
            }
        }
    }

    public MetaBuildingTemplate GetBuildingTemplate(string _name) {
        foreach(MetaBuildingTemplate template in allMapInfoList) {
            if (template.name == _name) {
                return template;
            }
        }
        // An unknown name logs and returns null.
        Debug.LogError("Can't find building template with name : " + _name);
        return null;
    }
}
