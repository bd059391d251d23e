/*
 * Keeps pools of inactive copies of each prefab in objectPrefabs, so objects can be reused instead
 * of created and destroyed. Pool lists match prefabs by index, and both lookups match an object to
 * its prefab by name. In the "0.Loading" scene the pool builds a container that survives scene
 * loads and becomes instance. In "3.level" it fills an existing container and becomes
 * instance_labeled. StartFunction must run before GetObjectForType or PoolObject, because it
 * creates pooledObjects and sets containerObject.
 */
using UnityEngine;
using System.Collections.Generic;
public class ObjectPool : MonoBehaviour 
{
	
	/// <summary>
	/// Set only by the copy in the "0.Loading" scene; instance_labeled is set only by the copy in
	/// "3.level".
	/// </summary>
	public static ObjectPool instance;
	public static ObjectPool instance_labeled;
	public GameObject[] objectPrefabs;
	
	// List to hold instantiated objects in memory while game is running
	public List<GameObject>[] pooledObjects;
	
	/// <summary>
	/// Read by index alongside objectPrefabs: entry k sets how many copies of prefab k are made at
	/// start. Prefabs past its end get defaultBufferAmount.
	/// </summary>
	public int[] amountToBuffer;
	public int defaultBufferAmount = 3; // if no values have been set

	protected GameObject containerObject;
	private Uni2DSprite anim;
	/// <summary>
	/// Shared counters; each method resets i before walking objectPrefabs, so i always ends on the
	/// index of the matched prefab.
	/// </summary>
	private int i,n;


	public GameObject ExistantContainer;
	void Awake()
	{
		if (Application.loadedLevelName=="0.Loading")
		{
			instance = this;
		}
		
	}
		
	void Start () 
	{
		if(Application.loadedLevelName=="0.Loading")
		{
		StartFuncWithgOCreation();
		}
		// In any scene other than these two, no pool is built and pooledObjects stays unset.
		if(Application.loadedLevelName=="3.level")
		{
		StartFuncExistantgO();
		instance_labeled = this;
		}
	}
	
	void StartFuncWithgOCreation()
	{
		containerObject = new GameObject("ObjectPool");
		DontDestroyOnLoad(containerObject);
	StartFunction();
	}
	void StartFuncExistantgO()
	{
		containerObject = ExistantContainer;
		StartFunction();
	}
	
	void StartFunction()
	{
		//Loop through the object prefabs and make a new list for each one.
		//We do this because the pool can only support prefabs set to it in the inspector
		
		pooledObjects = new List<GameObject>[objectPrefabs.Length];
		i = 0;
		foreach(GameObject objectPrefab in objectPrefabs)
		{
			pooledObjects[i] = new List<GameObject>();
			
			int bufferAmount;
			
			if(i < amountToBuffer.Length) 
			{
				bufferAmount = amountToBuffer[i];
			}
			else
			{
				bufferAmount = defaultBufferAmount;
			}
			
			n = 0;
			
			for(n = 0; n < bufferAmount; n ++) 
			{
				GameObject newObj = Instantiate(objectPrefab) as GameObject;
				// The copy takes the prefab's exact name because PoolObject and GetObjectForType
				// find the prefab list by comparing names.
				newObj.name = objectPrefab.name;
				PoolObject(newObj);
			}
			
			i++;
		}
	}
	
	
	public GameObject GetObjectForType(string objectType, bool onlyPooled)
	{
		i = 0;


		
		foreach(GameObject objectPrefab in objectPrefabs)
		{
			if(objectPrefab.name == objectType)
			{
				// Returns the first pooled copy, detached from the container and active again.
				if(pooledObjects[i].Count > 0) 
				{	
					GameObject obj = pooledObjects[i][0];
					pooledObjects[i].RemoveAt(0);
					obj.transform.parent = null;
					obj.SetActive(true);
					return obj;
				}
				else if(!onlyPooled)
				{
					// A copy made here is not in any list until it is handed to PoolObject. If
					// onlyPooled is true and the list is empty, the loop breaks and null is
					// returned.
					GameObject newObj = Instantiate(objectPrefabs[i]) as GameObject;
					newObj.name = objectPrefabs[i].name;
					return newObj;
				}
				break;
			}
			i++;
		}
		
		return null;
	}
	

	public void PoolObject(GameObject obj)
	{	
		i = 0;
		foreach(GameObject objectPrefab in objectPrefabs)
		{
			// Objects whose name matches no prefab are left untouched and are not pooled.
			if(objectPrefab.name == obj.name)
			{
				obj.SetActive(false);
				obj.transform.parent = containerObject.transform;
				obj.transform.localScale = Vector3.one;

				// Sprite objects are also moved to the origin, shown again and restarted on the
				// BaseIdle clip, so a reused copy starts from its base animation.
				if(obj.GetComponent<Uni2DSprite>())
				{
					obj.transform.position=Vector3.zero;
					obj.renderer.enabled=true;
					anim = obj.GetComponent<Uni2DSprite>();
					anim.spriteAnimation.StartClipIndex = Static_values.BaseIdle;
					anim.spriteAnimation.Start(anim);
					
				}
				
				pooledObjects[i].Add(obj);
				
				return;
			}
			i++;
		}
	}
}
