/*
 * Unity component holding one integer identifier, written by SetUID and read through nUID, zero
 * until set.
 */
using UnityEngine;

public class UEnemyCOM : MonoBehaviour {
	
	int m_nUID;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public UEnemyCOM()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public int	nUID
	{
		get {return this.m_nUID;}
	}
	
	public void	SetUID(int newUID)
	{
		this.m_nUID = newUID;
	}
}
