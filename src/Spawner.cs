/*
 * At start, places FoodAmount, MetalAmount and PlasticAmount copies of their prefabs at random X
 * and Z within the bounds, at height StaticY. Each copy is then dropped onto the first surface a
 * downward raycast hits, 5 units above it. Copies keep their prefab's rotation.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

	public GameObject Food;
	public int FoodAmount;
	
	public GameObject Metal;
	public int MetalAmount;
	
	public GameObject Plastic;
	public int PlasticAmount;

	public int MaxX = 2250;
	public int MinX = -2500;
	
	public int MaxZ = 2400;
	public int MinZ = -2400;
	
	public int StaticY = 400;

	// Use this for initialization
	void Start () {
		Spawn();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Spawn(){
	    SpawnItems(Food, FoodAmount, 5f);
        SpawnItems(Metal, MetalAmount, 5f);
        SpawnItems(Plastic, PlasticAmount, 5f);
	}
	
	private void SpawnItems(GameObject spawnObject, int amount, float offsetY){
        for (int i = 0; i < amount; i++) {
            // The int overload of Random.Range excludes its maximum, so X runs from MinX to MaxX -
            // 1 and Z likewise.
            int randomX = Random.Range(MinX, MaxX);
            int randomZ = Random.Range(MinZ, MaxZ);

            GameObject Holder = (GameObject)(Instantiate(spawnObject, new Vector3(randomX, StaticY, randomZ), spawnObject.transform.rotation));

            RaycastHit hit;
            // If the ray hits nothing, the copy stays at height StaticY.
            if (Physics.Raycast(Holder.transform.position, -Vector3.up, out hit))
            {
                Holder.transform.position = new Vector3(Holder.transform.position.x, hit.point.y + offsetY, Holder.transform.position.z);
            }
        }
	}
}
