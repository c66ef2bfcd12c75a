// Stand-in for the Unity engine: Resources.Load (text files under Resources/ beside the program) and TextAsset.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static Object Load(string path)
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			var name = Path.GetFileName(path);
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
			// Every file loads as TextAsset here; Unity keeps imported asset types.
			return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = name };
		}
	}
}
