using UnityEngine;

public class EditorTile : MonoBehaviour
{
	protected int mTileID = -1;

	/// <summary>
	/// Private constructor; Unity still creates the component through AddComponent.
	/// </summary>
	private EditorTile ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public int GetTileID ()
	{
		return mTileID;
	}

	public void SetTileID (int tID)
	{
		mTileID = tID;
	}
}
