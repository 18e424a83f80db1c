using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class DataSave : MonoBehaviour {

	private GameObject myGameController;

	public Dictionary<string,string> myDictionary;

	public bool first = false;

	/// <summary>
	/// Loads or creates the save before any Start runs, so myDictionary is filled when other
	/// scripts first read it.
	/// </summary>
	void Awake() {
		myDictionary = new Dictionary<string, string>();

		if (!File.Exists(Application.persistentDataPath + "/player1.sav"))	//Controlla se esiste il file di salvataggio
		{
			CreaFile();
			SaveLoadManager.SavePlayer(myDictionary);	//Se non esiste, ne crea uno
		} 
		else 
		{
			UpdateFile();
		}
	}

	// Use this for initialization
	void Start () {
		first = true;
    }

	void CreaFile()
	{
//			Impostazioni Base

		myDictionary.Add("versione", "0");
		myDictionary.Add("gems", "0");
		myDictionary.Add("coins", "0");
		myDictionary.Add("xp", "0");
	}

	void UpdateFile()
	{
		// Defaults go in first. Saved values then overwrite them, keys absent from the file stay
		// "0", and extra saved keys are kept.
		CreaFile();

		foreach (var itor in SaveLoadManager.LoadPlayer())
		{
			myDictionary[itor.Key] = itor.Value;
		}

		SaveLoadManager.SavePlayer(myDictionary);
	}
}
