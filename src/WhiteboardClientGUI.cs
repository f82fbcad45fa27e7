/*
 * Declares the delegate types for the whiteboard namespace, both parameterless notifications and
 * callbacks that carry a title string, a message, a list or an object.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Imaging;
using System.Resources;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using DrawControl;
#pragma warning disable 1591
namespace Whiteboard
{
	#region Delegates
	public delegate void ClientSendClose();
	public delegate void delegateSetTitelText(string text);
	public delegate void ClientSendMessageString(string msg);
	public delegate void ClientSendCurrentCulture();
	public delegate void ClientSendData(ArrayList message);
	public delegate void ClientSendObject(Object graph);
	public delegate void ClientSendFitToScreen();
	public delegate void ClientSendAutoPaste();
	/// <summary>
	/// Signature of the WaitDialog Cancel event, which is invoked with no arguments.
	/// </summary>
	public delegate void CancelHandler();
	#endregion
}
