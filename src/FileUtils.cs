/*
 * Creates directories and reads or writes binary-serialized objects on disk. LoadFile and
 * FilesInDirectory read through a binder that limits which types can be deserialized. Failures
 * during creation, loading and serialization are logged rather than thrown.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public static class FileUtils
{
	/// <summary>
	/// Used only by LoadFile, so the formatter resolves types only against the requested type T.
	/// </summary>
	private sealed class TypeRestrictedBinder : SerializationBinder
	{
		private readonly System.Type allowedType;

		public TypeRestrictedBinder (System.Type allowedType)
		{
			this.allowedType = allowedType;
		}

		public override System.Type BindToType (string assemblyName, string typeName)
		{
			System.Type type = System.Type.GetType (typeName + ", " + assemblyName);
			// A type is accepted when it is T itself, comes from T's assembly, is a primitive, or
			// is string; any other type stops deserialization with an exception.
			if (type != null && (type == allowedType || type.Assembly == allowedType.Assembly || type.IsPrimitive || type == typeof(string))) {
				return type;
			}
			throw new SerializationException ("Unexpected type in saved data: " + typeName);
		}
	}

	public static void CreateDirectory (string directoryName)
	{
		try {
			Directory.CreateDirectory (directoryName);
		} catch (System.Exception ex) {
			Debug.LogException (ex);
		}
	}

	public static FileInfo[] FilesInfoInDirectory (string directoryName)
	{
		DirectoryInfo directory = new DirectoryInfo (directoryName);
		return directory == null ? null : directory.GetFiles ();
	}

	/// <summary>
	/// Loads every file in the folder as T. A file that fails to load still adds default(T), which
	/// is null for classes, so the list can hold nulls.
	/// </summary>
	public static List<T> FilesInDirectory <T> (string directoryName)
	{
		List<T> result = new List<T> ();

		FileInfo[] files = FilesInfoInDirectory (directoryName);
		if (files != null) {
			foreach (FileInfo file in files) {
				result.Add (LoadFile <T> (file.FullName));
			}
		}

		return result;
	}

	/// <summary>
	/// Returns default(T) when the file is missing or cannot be deserialized; the error is logged
	/// and the stream is closed in both cases.
	/// </summary>
	public static T LoadFile <T> (string fileName)
	{
		T result = default(T);

		if (File.Exists (fileName)) {
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new TypeRestrictedBinder (typeof(T));
			FileStream file = File.Open (fileName, FileMode.Open);
			try {
				result = (T)bf.Deserialize (file);
			} catch (System.Exception ex) {
				Debug.LogException (ex);
			} finally {
				file.Close ();
			}
		}

		return result;
	}

	public static void SaveFile (string fileName, object data)
	{
		// The data is serialized in memory first, so if Serialize throws the exception is logged
		// and an existing file is left as it was.
		BinaryFormatter bf = new BinaryFormatter ();
		MemoryStream stream = new MemoryStream ();
		try {
			bf.Serialize (stream, data);
		} catch (System.Exception ex) {
			Debug.LogException (ex);
			return;
		} finally {
			stream.Close ();
		}
		// MemoryStream.ToArray still works after the stream is closed, so the serialized bytes can
		// be written here.
		File.WriteAllBytes (fileName, stream.ToArray ());
	}
}
