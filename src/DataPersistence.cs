/*
 * Keeps one persistent object that saves a GameData graph to a fixed file under
 * Application.persistentDataPath with BinaryFormatter and reads it back.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


public class DataPersistence : MonoBehaviour
{
	string FILE_DATA = "/duterte.dat";
	public static DataPersistence instance = null;

	/// <summary>
	/// The first instance claims the static slot, and later copies destroy their own GameObject.
	/// </summary>
	private void Awake()
	{
		//Singleton
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad(gameObject);
	}

	public void Save(GameData newData)
	{
		// A null argument writes nothing, keeping any earlier save.
		if (newData != null)
		{
			BinaryFormatter bf = new BinaryFormatter();
			// File.Create truncates an existing file, so each save replaces the last.
			FileStream fs = File.Create(Application.persistentDataPath + FILE_DATA);
			bf.Serialize(fs, newData);
			fs.Close();
		}
	}

	public GameData Load()
	{

		GameData loadData = null;

		if (File.Exists(Application.persistentDataPath + FILE_DATA))
		{
			BinaryFormatter bf = new BinaryFormatter();
			using (FileStream fs = File.Open(Application.persistentDataPath + FILE_DATA, FileMode.Open))
			{
				// The as cast gives null if the stored object is not GameData.
				loadData = bf.Deserialize(fs) as GameData;
			}
		}

		return loadData;
	}
}
