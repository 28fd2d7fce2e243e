/*
 * Singleton that shows one of five placeholder UI panels chosen by enum value.
 */
using UnityEngine;

public class FakeUIFacade : MonoBehaviour
{
    public enum FAKE_UI_TYPE
    {
        SEARCH,
        BAG,
        BED,
        FOOD,
        WORK
    }

    public static FakeUIFacade instance;

    public GameObject fakeBag;
    public GameObject fakeBed;
    public GameObject fakeFood;
    public GameObject fakeSearch;
    public GameObject fakeWork;

    // Use this for initialization
    void Start ()
	{
	    // instance stays null until this Start runs, so code that runs before it finds no facade.
	    instance = this;
	}

    public void OpenFakeUIByType(FAKE_UI_TYPE _type)
    {
        // Each case only enables its panel and leaves the others as they were, so several panels
        // can end up active together.
        switch (_type)
        {
            case FAKE_UI_TYPE.SEARCH:
                fakeSearch.SetActive(true);
                break;

            case FAKE_UI_TYPE.BAG:
                fakeBag.SetActive(true);
                break;

            case FAKE_UI_TYPE.BED:
                fakeBed.SetActive(true);
                break;

            case FAKE_UI_TYPE.FOOD:
                fakeFood.SetActive(true);
                break;

            case FAKE_UI_TYPE.WORK:
                fakeWork.SetActive(true);
                break;
        }
    }
}
