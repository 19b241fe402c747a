/*
 * Declares the serializable data shapes that are written to and read from the binary save files,
 * plus an empty Save behaviour. ShopMenu stores SaveMenu in savemenu.sv and SaveBonus in
 * savebonus.sv. It reads ShopImp from ShopImp.sv to reselect a bonus.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;


public class Save : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

[System.Serializable]
public class SaveMenu
{
	public long money;
	public long record;
}

[System.Serializable]
public class SaveGame
{
	public int wallind;
	public int objind;
	public bool firstvalue;
	public int Hp;
	public int Lvl;
	public double timegame;
	public double TimeBonus;
	public double TimeBonusRandom;
	public float[] ballvalue = new float[100];
	public float[] balltimebonus = new float[100];
	public float[] hpvalue = new float[100];
	public float[] bonusvalue = new float[100];
	public float[,] wallvalue = new float[100,100];
	public float[,] objvalue = new float[100,100];
	public float[] timedo = new float[20];
	public float[] times = new float[20];
}

[System.Serializable]
public class SaveResult
{
	public int Lvl;
	public double timegame;
}

[System.Serializable]
public class SaveBonus
{
	/// <summary>
	/// Sized for ten bonuses, but ShopMenu copies only slots 0 to 5 in and out.
	/// </summary>
	public int[] Bonuses= new int[10];
}

[System.Serializable]
public class SaveSpecifications
{
	public int[,] bonusSpec = new int[10,10];
}

[System.Serializable]
public class ShopImp
{
	public bool shop;
	/// <summary>
	/// ShopMenu reselects this bonus on start only when the value is 0 or more.
	/// </summary>
	public int BonusIndex;
}
