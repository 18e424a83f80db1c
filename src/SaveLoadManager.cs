/*
 * Stores a string dictionary in player1.sav in the persistent data folder as an Int32 count
 * followed by key and value string pairs, and reads it back the same way.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;

public class SaveLoadManager : MonoBehaviour {

	public static void SavePlayer (Dictionary<string,string> dc) {
		FileStream fs = new FileStream (Application.persistentDataPath + "/player1.sav", FileMode.Create);

		PlayerData playerD = new PlayerData (dc);

		BinaryWriter bw = new BinaryWriter (fs);
		bw.Write (playerD.dataDictionary.Count);
		foreach (KeyValuePair<string,string> entry in playerD.dataDictionary) {
			bw.Write (entry.Key);
			// Null values are written as empty strings because BinaryWriter cannot write a null
			// string.
			bw.Write (entry.Value ?? string.Empty);
		}
		bw.Close();
	}

	public static Dictionary<string,string> LoadPlayer() {
        if (File.Exists (Application.persistentDataPath + "/player1.sav")) {
		    FileStream fs = new FileStream (Application.persistentDataPath + "/player1.sav", FileMode.Open);

		    PlayerData playerD = new PlayerData (new Dictionary<string,string>());

		    BinaryReader br = new BinaryReader (fs);
		    try {
			    int count = br.ReadInt32();
			    for (int i = 0; i < count; i++) {
				    string key = br.ReadString();
				    playerD.dataDictionary[key] = br.ReadString();
			    }
		    } catch (Exception) {
			    Debug.LogError("Save file could not be read. ");
			    // A failed read drops any entries already read, so callers get either the whole
			    // file or an empty dictionary.
			    playerD.dataDictionary.Clear();
		    }
		    br.Close();

		    return playerD.dataDictionary;
		} else {
			Debug.LogError("File does not exist. ");
            // A missing file also gives an empty dictionary rather than null.
            return new Dictionary<string,string>();
		}
	}

	[System.Serializable]
	public class PlayerData {
		public Dictionary<string,string> dataDictionary;

		public PlayerData(Dictionary<string,string> dc) {
			// Copies the entries, so later changes to the caller's dictionary do not reach this
			// one.
			dataDictionary = new Dictionary<string,string>(dc);
		}
	}

}
