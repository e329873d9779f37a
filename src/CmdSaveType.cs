/*
 * Defines the two save command kinds, numbered 0 and 1.
 */
namespace OBTAFEN
{
	public enum CmdSaveType
	{
		CmdSave = 0,
		CmdSendSave = 1,
	}
}
