/*
 * Holds each level's setup as serializable data: the crusher, crane, car and dumper transforms,
 * their parking spots, which vehicles are present, and the task list with a cursor into it.
 * InitializeLevel fills the transforms and parking spots from the level object's child order and
 * resets the cursor. areAllTasksComplete compares the task at the cursor with Task.none.
 */
using UnityEngine;
using System;

[Serializable]
public class MyGameobjectTransform
{
	public Transform m_Transform;
	public bool shouldMove;
}

[Serializable]
public class Level
{
	public MyGameobjectTransform CrusherObjectTransform;
	public MyGameobjectTransform CraneObjectTransform;
	public Transform m_CarTransform;
	public Transform m_DumperTransform;
	//Parking positions of all objects
	public GameObject CrusherParking;
	public GameObject CraneParking;
	public GameObject CarParking;
	public GameObject DumperParking;

	public Task[] m_Tasks;
	public int currentTaskNo;			// Which Task phase are we in?

	public bool hasCrusher;
	public bool hasCrane;
	public bool hasCar;
	public bool hasDumper; 

	/// <summary>
	/// Creates both wrappers so the crusher and crane properties can be read or set without a null
	/// wrapper.
	/// </summary>
	public Level()
	{
		CrusherObjectTransform = new MyGameobjectTransform();
		CraneObjectTransform = new MyGameobjectTransform();
	}

	public Transform m_CrusherTransform
	{
		get{ return CrusherObjectTransform.m_Transform; }
		set{ CrusherObjectTransform.m_Transform = value; }
	}
	public Transform m_CraneTransform
	{
		get{ return CraneObjectTransform.m_Transform; }
		set{ CraneObjectTransform.m_Transform = value; }
	}
	public bool ShouldCrusherMove
	{
		get{ return CrusherObjectTransform.shouldMove; }
		set{ CrusherObjectTransform.shouldMove = value; }
	}
	public bool ShouldCraneMove
	{
		get{ return CraneObjectTransform.shouldMove; }
		set{ CraneObjectTransform.shouldMove = value; }
	}
    public bool areAllTasksComplete {
        get {
            // A cursor of -1, as set by InitializeLevel, means no task has started and gives
            // false. For example, tasks [A, B, none] with the cursor at 2 give true.
            if (m_Tasks != null && currentTaskNo > -1) {
                return	m_Tasks [currentTaskNo] == Task.none;
            }

            return false;
        }
    }

    public void InitializeLevel(GameObject Level)
    {
		Debug.Log ("11111111111111111111111111111111");

        // The level object needs children 0 to 7 in this order. If it has fewer than eight
        // children, GetChild fails.
        currentTaskNo = -1;
        //Crusher is 0th  child,Crane is 1st child and car is 2nd child obj in the Level 
        m_CrusherTransform = Level.transform.GetChild(0);
        m_CraneTransform = Level.transform.GetChild(1);
        m_CarTransform = Level.transform.GetChild(2);
        m_DumperTransform = Level.transform.GetChild(3);
        //Parking positions of all objects
        CrusherParking = Level.transform.GetChild(4).gameObject;
        CraneParking = Level.transform.GetChild(5).gameObject;
        CarParking = Level.transform.GetChild(6).gameObject;
        DumperParking = Level.transform.GetChild(7).gameObject;

		ShouldCrusherMove = false;
		ShouldCraneMove = false;
    }
}

/*
 * Holds the static 1-based level number LevelController reads at start.
 */
public class LevelManager : MonoBehaviour {
    public static int LevelNumber = 5;

    void Start () {
		
	}
	
	void Update () {
		
	}
}
