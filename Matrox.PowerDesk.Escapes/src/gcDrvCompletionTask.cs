/*
 * Pairs a task ID, starting at zero, with a freshly created TaskInfo.
 */
namespace Matrox.PowerDesk.Escapes
{
	[System.Serializable]
	public class gcDrvCompletionTask
	{
		public int lTaskID;

		public TaskInfo poTaskInfo;

		public gcDrvCompletionTask()
		{
			lTaskID = 0;
			poTaskInfo = new TaskInfo();
		}
	}
}
