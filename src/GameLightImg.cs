/*
 * Swaps a lamp sprite between on, off and broken, and toggles its light object to match. Lamps
 * marked always on are lit in Awake and ignore Interactive. After SetToBroken, Interactive does
 * nothing.
 */
using UnityEngine;

public class GameLightImg : MonoBehaviour
{
	public Sprite OnImg;
	public Sprite OffImg;
	public Sprite BrokenImg;

	public GameObject lightSource;

	public bool isAlwaysOn;

	private SpriteRenderer mRender;

	private bool mIsBroken;

	private void Awake()
	{
		if (lightSource == null)
		{
			// With no light assigned, the first child is used, so the object then needs at least
			// one child.
			lightSource = transform.GetChild(0).gameObject;
		}

		mRender = GetComponent<SpriteRenderer>();

		// A lamp that is not always on keeps its prefab sprite and light state until the first
		// Interactive call.
		if (isAlwaysOn)
		{
			mRender.sprite = OnImg;
			lightSource.SetActive(true);
		}
	}

	public void Interactive (bool _isOn)
	{
		if (mIsBroken)return;
		
		if (!isAlwaysOn)
		{
			mRender.sprite = _isOn ? OnImg : OffImg;
			if (lightSource != null)
			{
				lightSource.SetActive(_isOn);
			}
		}
	}

	public void SetToBroken()
	{
		mIsBroken = true;
		mRender.sprite = BrokenImg;
		if (lightSource != null)
		{
			lightSource.SetActive(false);
		}
	}
}
