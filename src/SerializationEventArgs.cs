/*
 * Holds the formatter, stream and file name for a serialization event as read-only values that are
 * set once in the constructor.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Whiteboard
{
	public class SerializationEventArgs : EventArgs
	{
		private IFormatter formatter;
		private Stream serializationStream;
		private string fileName;
		/// <summary>
		/// No argument is checked, so any of them may be null and is returned unchanged by its
		/// property.
		/// </summary>
		public SerializationEventArgs(IFormatter formatter, Stream stream, string fileName)
		{
			this.formatter = formatter;
			this.serializationStream = stream;
			this.fileName = fileName;
		}
		public IFormatter Formatter
		{
			get
			{
				return formatter;
			}
		}
		public Stream SerializationStream
		{
			get
			{
				return serializationStream;
			}
		}
		public string FileName
		{
			get
			{
				return fileName;
			}
		}
	}
}
