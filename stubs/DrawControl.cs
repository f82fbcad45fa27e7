// Stand-in for DrawControl, the whiteboard's drawing-control library: another assembly that no
// registry serves. src/WhiteboardClientGUI.cs names its namespace and calls nothing of it, so the
// namespace alone lets the library build.
namespace DrawControl
{
}
