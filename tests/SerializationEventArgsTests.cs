/*
 * Round-trips a mixed list of strings and integers through a temporary file, handing each handler
 * a SerializationEventArgs with a fresh binary formatter, the open stream and the path, and checks
 * that both handlers see that path.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Whiteboard.Tests
{
	public class SerializationEventArgsTests
	{
		[Fact]
		public void SaveAndLoadHandlersWriteAndReadTheDrawingThroughTheArgs()
		{
			string file = Path.GetTempFileName();
			ArrayList drawing = new ArrayList { "line", 3, 4, "circle", 7 };
			ArrayList loaded = null;
			EventHandler<SerializationEventArgs> save = delegate(object sender, SerializationEventArgs e)
			{
				Assert.Equal(file, e.FileName);
				e.Formatter.Serialize(e.SerializationStream, drawing);
			};
			EventHandler<SerializationEventArgs> load = delegate(object sender, SerializationEventArgs e)
			{
				Assert.Equal(file, e.FileName);
				loaded = (ArrayList)e.Formatter.Deserialize(e.SerializationStream);
			};
			try
			{
				using (FileStream stream = new FileStream(file, FileMode.Create))
				{
					save(this, new SerializationEventArgs(new BinaryFormatter(), stream, file));
				}
				using (FileStream stream = new FileStream(file, FileMode.Open))
				{
					load(this, new SerializationEventArgs(new BinaryFormatter(), stream, file));
				}
			}
			finally
			{
				// Runs even when a handler's assertion fails, so the temporary file is not left
				// behind; the final comparison needs only the loaded copy.
				File.Delete(file);
			}

			Assert.Equal(drawing, loaded);
		}
	}
}
