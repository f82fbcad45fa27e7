/*
 * Writes the command-line words to FILE with a binary formatter, reads them back and prints them,
 * then runs the wait dialog as the application's main form until it closes. The save stream is
 * disposed before the load opens the same path, so the read sees the complete write.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Whiteboard
{
	/// <summary>
	/// Saves the words to FILE and loads them back through SerializationEventArgs, then shows a
	/// WaitDialog until it is cancelled.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: Example.exe FILE WORD...");
				return 1;
			}
			string file = args[0];
			// Copies every argument and then drops the file name; with only FILE given, an empty
			// list is saved and nothing follows the name when it is printed.
			ArrayList words = new ArrayList(args);
			words.RemoveAt(0);

			EventHandler<SerializationEventArgs> save = delegate(object sender, SerializationEventArgs e)
			{
				e.Formatter.Serialize(e.SerializationStream, words);
			};
			EventHandler<SerializationEventArgs> load = delegate(object sender, SerializationEventArgs e)
			{
				ArrayList read = (ArrayList)e.Formatter.Deserialize(e.SerializationStream);
				Console.WriteLine(e.FileName + ": " + String.Join(" ", (string[])read.ToArray(typeof(string))));
			};
			using (FileStream stream = new FileStream(file, FileMode.Create))
			{
				save(null, new SerializationEventArgs(new BinaryFormatter(), stream, file));
			}
			using (FileStream stream = new FileStream(file, FileMode.Open))
			{
				load(null, new SerializationEventArgs(new BinaryFormatter(), stream, file));
			}

			WaitDialog dialog = new WaitDialog("Loading " + file, "Cancel", 10);
			dialog.Cancel += delegate
			{
				Console.WriteLine("cancelled");
			};
			Application.Run(dialog);
			return 0;
		}
	}
}
