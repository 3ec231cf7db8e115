/*
 * Writes _data to _savePath with BinaryFormatter, replacing any existing file; both fields must be
 * set before the job's thread function runs.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveDataJob : ThreadedJob 
{
	public GameData _data;
	public string _savePath;

	protected override void ThreadFunction ()
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create (_savePath);
		bf.Serialize(file, _data);
		file.Close();
	}
	
	protected override void OnFinished ()
	{
		// Do nothing
	}
}
