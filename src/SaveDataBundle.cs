/*
 * Converts a coin total to and from bytes with BinaryFormatter; reading checks each type name
 * against SaveDataBundle through a binder, and any empty or unreadable input gives null after a
 * logged message.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class SaveDataBundle
{
	public float m_coins;

	public SaveDataBundle(float initialCoinAmount)
	{
		m_coins = initialCoinAmount;
	}

	public static SaveDataBundle FromByteArray(byte[] array)
	{
		// Null and empty input both return null with a warning, so callers must handle null rather
		// than expect a default bundle.
		if (array == null || array.Length == 0)
		{
			Debug.LogWarning("Serialization of zero sized array!");
			return null;
		}

		using (MemoryStream stream = new MemoryStream(array))
		{
			try
			{
				BinaryFormatter formatter = new BinaryFormatter();
				// The binder throws for any type name other than SaveDataBundle's full name,
				// ignoring the assembly name; the catch below turns that into null.
				formatter.Binder = new SaveDataBundleBinder();
				return (SaveDataBundle) formatter.Deserialize(stream);
			}
			catch (System.Exception e)
			{
				Debug.LogError("Error when reading stream: " + e.Message);
			}
		}

		return null;
	}

	public static byte[] ToByteArray(SaveDataBundle bundle)
	{
		BinaryFormatter formatter = new BinaryFormatter();

		using (MemoryStream stream = new MemoryStream())
		{
			formatter.Serialize(stream, bundle);
			// ToArray returns only the written bytes, taken before the stream is disposed.
			return stream.ToArray();
		}
	}

	private sealed class SaveDataBundleBinder : SerializationBinder
	{
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(SaveDataBundle).FullName)
			{
				return typeof(SaveDataBundle);
			}

			throw new SerializationException("Unexpected type in save data: " + typeName);
		}
	}
}
