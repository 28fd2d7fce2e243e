/*
 * Spawns a copy of the zombie prefab at a random entry of randomPointArray; the integer Range
 * excludes its upper bound, so the index always stays inside the array.
 */
using UnityEngine;

public class AddZombieBtn : MonoBehaviour
{
    public Transform[] randomPointArray;
    public GameObject ZombiePrefab;

	public void OnClickAddZombieBtn()
    {
        int index = UnityEngine.Random.Range(0,randomPointArray.Length);

        GameObject go = GameObject.Instantiate(ZombiePrefab);
        go.transform.position = randomPointArray[index].position;
    }
}
