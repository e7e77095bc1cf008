/*
 * Tests or applies pending changes held by IApplicable objects, turning each dirty state applier
 * and attributes applier into completion tasks. AccumulateTasks walks the applicables in order,
 * and RetrieveTasksTestOrApply sorts each applier's tasks into those before, at and after its
 * first rebooting task, then joins the three groups. Apply and PromptAndApply wrap the work in a
 * Transaction per display. PerformTasks runs the tasks up to a reboot and saves the later ones to
 * a file that TasksAtReboot runs at its next initialization. The Working flag and the Done event
 * are static state shared by all callers.
 */
namespace Matrox.PowerDesk
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;
  using System.Runtime.CompilerServices;
  using System.Runtime.Serialization;
  using System.Runtime.Serialization.Formatters.Binary;

  using SolleNix;
  using Matrox.PowerDesk.Devices;
  using Matrox.PowerDesk.Escapes;

  public class Applier
  {
    /// <summary>
    /// Raised after the <see cref="Applier"/> has been done applying, or if
    /// it has been cancelled.
    /// </summary>
    public static event ApplierEventHandler Done
    {
      // Synchronized on a static accessor locks on the Applier type object, the same lock Working
      // takes, so subscription changes and flag access serialize with each other.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { sDone += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { sDone -= value; }
    }

    /// <summary>
    /// Get and Set whether the <see cref="Applier"/> is still applying calls.
    /// </summary>
    public static bool Working
    {
      get
      {
        bool working;
        lock(typeof(Applier))
          working = sWorking;
        return working;
      }
      set
      {
        lock (typeof(Applier))
          sWorking = value;
      }
    }

    public static bool Test(IApplicable applicable, bool reset)
    {
      return Test(new IApplicable[] { applicable }, reset);
    }

    public static bool Test(IApplicable[] applicables, bool reset)
    {
      bool rebootNeeded;
      return Test(applicables, reset, out rebootNeeded);
    }

    /// <summary>
    /// Gathers tasks only through each applier's Test, never Apply, and sets rebootNeeded if any
    /// gathered task reboots. When AccumulateTasks stops early on a failed test, tasks is empty and
    /// rebootNeeded stays false.
    /// </summary>
    public static bool Test(IApplicable[] applicables, bool reset, out bool rebootNeeded)
    {
      ICompletionTask[] tasks;
      bool[] statesApplied;
      bool[] attributesApplied;

      bool passedTest = AccumulateTasks(applicables, new RetrieveTasks(TestAndRetrieve), out tasks, out statesApplied, out attributesApplied);

      rebootNeeded = false;
      foreach (ICompletionTask task in tasks)
      {
        if (task.Reboots)
        {
          rebootNeeded = true;
        }
      }

      // Every non-null applicable's state applier and attributes appliers are reset whether or not
      // the test passed.
      if (reset)
      {
        foreach (IApplicable applicable in applicables)
        {
          if (applicable != null)
          {
            if (applicable.StateApplier != null)
            {
              applicable.StateApplier.Reset();
            }

            foreach (IAttributesApplier attributesApplier in applicable.AttributesAppliers)
            {
              attributesApplier.Reset();
            }
          }
        }
      }

      return passedTest;
    }

    public static bool Apply(IApplicable applicable)
    {
      return Apply(null, new IApplicable[] { applicable });
    }

    public static bool Apply(object sender, IApplicable applicable)
    {
      return Apply(sender, new IApplicable[] { applicable });
    }

    public static bool Apply(IApplicable[] applicables)
    {
      return Apply(null, applicables);
    }

    /// <summary>
    /// Begins a transaction on every display before any applier runs. OnCompletion is called only
    /// when every applier applied and every pre-reboot task executed. Its flags come from
    /// AccumulateTasks and are true for applicables whose state or attributes were applied.
    /// </summary>
    public static bool Apply(object sender, IApplicable[] applicables)
    {
      Applier.Working = true;

      ICompletionTask[] applyStateTasks;

      bool[] statesApplied;
      bool[] attributesApplied;

      ArrayList transactions = new ArrayList();

      foreach (Devices.IPowerDeskCompatibleDisplay display in Devices.PowerDeskCompatibleDisplay.All)
      {
        transactions.Add(new Transaction(display.Name));
      }

      foreach (Transaction transaction in transactions)
      {
        transaction.Begin();
      }

      bool applied = false;
      try
      {
        // Because of the &&, PerformTasks never runs if an applier fails. Appliers that applied
        // before the failure have already been reset by RetrieveTasksTestOrApply.
        if (AccumulateTasks(applicables, new RetrieveTasks(ApplyAndRetrieve), out applyStateTasks, out statesApplied, out attributesApplied) && PerformTasks(applyStateTasks))
        {
          for (int i = 0; i < applicables.Length; ++i)
          {
            if (applicables[i] != null)
            {
              applicables[i].OnCompletion(sender, statesApplied[i], attributesApplied[i]);
            }
          }

          applied = true;
        }
      }
      finally
      {
        // Whether the apply succeeded, failed or threw, the Applier stops working and the
        // transactions begun above are ended.
        Applier.Working = false;

        // Done is raised before the transactions end, including when the apply returned false or
        // threw.
        if (sDone != null)
          sDone();

        foreach (Transaction transaction in transactions)
        {
          transaction.End();
        }
      }

      return applied;
    }

    public static bool PromptAndApply(IApplicable applicable)
    {
      return PromptAndApply(null, new IApplicable[] { applicable });
    }

    public static bool PromptAndApply(object sender, IApplicable applicable)
    {
      return PromptAndApply(sender, new IApplicable[] { applicable });
    }

    public static bool PromptAndApply(IApplicable[] applicables)
    {
      return PromptAndApply(null, applicables);
    }

    /// <summary>
    /// Runs in two passes. Test collects the tasks for the prompt without applying, and only if the
    /// user accepts are the applicables walked again with Apply, which gathers the tasks actually
    /// performed. A failed test returns false without resetting anything, while a declined prompt
    /// resets all appliers.
    /// </summary>
    public static bool PromptAndApply(object sender, IApplicable[] applicables)
    {
      Working = true;

      ICompletionTask[] tasks;
      bool[] statesApplied;
      bool[] attributesApplied;

      ArrayList transactions = new ArrayList();
      bool applied = false;
      try
      {
      if (AccumulateTasks(applicables, new RetrieveTasks(TestAndRetrieve), out tasks, out statesApplied, out attributesApplied))
      {
        if (PromptTasks(tasks))
        {
          // Drops the tested tasks, because the second AccumulateTasks rebuilds the list from what
          // Apply reports.
          tasks = new ICompletionTask[0];

          // Transactions are begun only after the user accepts. On a failed test or a refusal the
          // list stays empty, so the finally block ends none.
          foreach (Devices.IPowerDeskCompatibleDisplay display in Devices.PowerDeskCompatibleDisplay.All)
          {
            transactions.Add(new Transaction(display.Name));
          }

          foreach (Transaction transaction in transactions)
          {
            transaction.Begin();
          }

          if (AccumulateTasks(applicables, new RetrieveTasks(ApplyAndRetrieve), out tasks, out statesApplied, out attributesApplied) && PerformTasks(tasks))
          {
            for (int i = 0; i < applicables.Length; ++i)
            {
              if (applicables[i] != null)
              {
                applicables[i].OnCompletion(sender, statesApplied[i], attributesApplied[i]);
              }
            }

            applied = true;
          }
        }
        else
        {
          foreach (IApplicable applicable in applicables)
          {
            if (applicable != null)
            {
              if (applicable.StateApplier != null)
              {
                applicable.StateApplier.Reset();
              }

              foreach (IAttributesApplier attributesApplier in applicable.AttributesAppliers)
              {
                attributesApplier.Reset();
              }
            }
          }
        }
      }
      }
      finally
      {
        // Whether the apply succeeded, failed, was cancelled or threw, the Applier stops
        // working and the transactions begun above are ended.
        Working = false;

        if (sDone != null)
          sDone();

        foreach (Transaction transaction in transactions)
        {
          transaction.End();
        }
      }

      return applied;
    }

    /// <summary>
    /// Shape shared by TestAndRetrieve and ApplyAndRetrieve. Each takes one applier and grows the
    /// three task arrays passed by reference, which start null and accumulate across calls.
    /// </summary>
    private delegate bool RetrieveTasks(IApplier applier, ref ICompletionTask[] preTasks, ref ICompletionTask[] rebootRequiredTasks, ref ICompletionTask[] postTasks);

    /// <summary>
    /// Splits tasks around the first rebooting one and drops repeats within each group.
    /// Non-rebooting tasks before it go to preTasks, every rebooting task goes to
    /// rebootRequiredTasks, and non-rebooting tasks after it go to postTasks. For example, [A, R1,
    /// B, R2, C] gives pre [A], reboot [R1, R2] and post [B, C].
    /// </summary>
    private static void SplitTasks(ICompletionTask[] allTasks, out ICompletionTask[] preTasks, out ICompletionTask[] rebootRequiredTasks, out ICompletionTask[] postTasks)
    {
      ArrayList preTasksAL = new ArrayList();
      ArrayList rebootRequiredTasksAL = new ArrayList();
      ArrayList postTasksAL = new ArrayList();

      bool rebooting = false;
      foreach (ICompletionTask task in allTasks)
      {
        if (task.Reboots)
        {
          rebooting = true;
          if (!rebootRequiredTasksAL.Contains(task))
          {
            rebootRequiredTasksAL.Add(task);
          }
        }
        else if (!rebooting)
        {
          if (!preTasksAL.Contains(task))
          {
            preTasksAL.Add(task);
          }
        }
        else
        {
          if (!postTasksAL.Contains(task))
          {
            postTasksAL.Add(task);
          }
        }
      }

      preTasks = (ICompletionTask[])preTasksAL.ToArray(typeof(ICompletionTask));
      rebootRequiredTasks = (ICompletionTask[])rebootRequiredTasksAL.ToArray(typeof(ICompletionTask));
      postTasks = (ICompletionTask[])postTasksAL.ToArray(typeof(ICompletionTask));
    }

    private static bool TestAndRetrieve(IApplier applier, ref ICompletionTask[] preTasks, ref ICompletionTask[] rebootRequiredTasks, ref ICompletionTask[] postTasks)
    {
      return RetrieveTasksTestOrApply(applier, ref preTasks, ref rebootRequiredTasks, ref postTasks, true);
    }

    private static bool ApplyAndRetrieve(IApplier applier, ref ICompletionTask[] preTasks, ref ICompletionTask[] rebootRequiredTasks, ref ICompletionTask[] postTasks)
    {
      return RetrieveTasksTestOrApply(applier, ref preTasks, ref rebootRequiredTasks, ref postTasks, false);
    }

    /// <summary>
    /// Copies the arrays built so far into lists, asks the applier to test or apply, splits only
    /// that applier's new tasks, and appends each group to its list. Since each applier is split on
    /// its own, a task after a reboot within one applier stays a post task. The tasks are merged
    /// even when the result returned is false.
    /// </summary>
    private static bool RetrieveTasksTestOrApply(IApplier applier, ref ICompletionTask[] preTasks, ref ICompletionTask[] rebootRequiredTasks, ref ICompletionTask[] postTasks, bool test)
    {
      ArrayList preTasksAL = new ArrayList();
      ArrayList rebootRequiredTasksAL = new ArrayList();
      ArrayList postTasksAL = new ArrayList();

      if (preTasks != null)
      {
        preTasksAL.AddRange(preTasks);
      }
      if (rebootRequiredTasks != null)
      {
        rebootRequiredTasksAL.AddRange(rebootRequiredTasks);
      }
      if (postTasks != null)
      {
        postTasksAL.AddRange(postTasks);
      }

      ICompletionTask[] allTasks = null;
      ICompletionTask[] preTasksl = null;
      ICompletionTask[] rebootRequiredTasksl = null;
      ICompletionTask[] postTasksl = null;

      bool passedTest = false;

      if (test)
      {
        passedTest = applier.Test(out allTasks);
      }
      else
      {
        passedTest = applier.Apply(out allTasks);
        // Only a successful Apply is followed by Reset; after a failure the applier is left as it
        // is.
        if (passedTest)
        {
          applier.Reset();
        }
      }

      SplitTasks(allTasks, out preTasksl, out rebootRequiredTasksl, out postTasksl);

      preTasksAL.AddRange(preTasksl);
      rebootRequiredTasksAL.AddRange(rebootRequiredTasksl);
      postTasksAL.AddRange(postTasksl);

      preTasksAL = ListAlgos.Unique(preTasksAL);
      rebootRequiredTasksAL = ListAlgos.Unique(rebootRequiredTasksAL);
      postTasksAL = ListAlgos.Unique(postTasksAL);

      preTasks = (ICompletionTask[])preTasksAL.ToArray(typeof(ICompletionTask));
      rebootRequiredTasks = (ICompletionTask[])rebootRequiredTasksAL.ToArray(typeof(ICompletionTask));
      postTasks = (ICompletionTask[])postTasksAL.ToArray(typeof(ICompletionTask));

      return passedTest;
    }

    /// <summary>
    /// Walks the applicables in order and passes each dirty applier to retrieveTasks, setting
    /// statesApplied[i] or attributesApplied[i] when that applier succeeds. It returns false at the
    /// first failure with tasks left empty, and returns empty arrays when applicables or
    /// retrieveTasks is null. On success, tasks holds all pre tasks, then all reboot tasks, then
    /// all post tasks.
    /// </summary>
    private static bool AccumulateTasks(IApplicable[] applicables, RetrieveTasks retrieveTasks, out ICompletionTask[] tasks, out bool[] statesApplied, out bool[] attributesApplied)
    {
      tasks = new ICompletionTask[0];
      statesApplied = new bool[0];
      attributesApplied = new bool[0];

      if (applicables == null || retrieveTasks == null)
      {
        return false;
      }

      ICompletionTask[] preTasks = null;
      ICompletionTask[] rebootRequiredTasks = null;
      ICompletionTask[] postTasks = null;

      statesApplied = new bool[applicables.Length];
      attributesApplied = new bool[applicables.Length];
      int index;

      for (index = 0; index < applicables.Length; ++index)
      {
        IApplicable applicable = applicables[index];
        bool processAttributes = false;

        if (applicable != null)
        {
          if (applicable.StateApplier != null && applicable.StateApplier.IsDirty)
          {
            // When State is true, dirty attributes appliers are handled before the state applier.
            // When State is false, or the state applier is null or clean, attributes are handled
            // after it by the block below.
            if (applicable.StateApplier.State)
            {
              processAttributes = true;
              foreach (IAttributesApplier attributesApplier in applicable.AttributesAppliers)
              {
                if (attributesApplier.IsDirty)
                {
                  if (!retrieveTasks(attributesApplier, ref preTasks, ref rebootRequiredTasks, ref postTasks))
                    return false;
                  attributesApplied[index] = true;
                }
              }
            }

            if (!retrieveTasks(applicable.StateApplier, ref preTasks, ref rebootRequiredTasks, ref postTasks))
              return false;
            statesApplied[index] = true;
          }

          if (!processAttributes)
          {
            foreach (IAttributesApplier attributesApplier in applicable.AttributesAppliers)
            {
              if (attributesApplier.IsDirty)
              {
                if (!retrieveTasks(attributesApplier, ref preTasks, ref rebootRequiredTasks, ref postTasks))
                  return false;
                attributesApplied[index] = true;
              }
            }
          }
        }
      }

      // Joining the groups in this order puts the pre tasks of every applicable ahead of any
      // reboot task, with all post tasks last.
      ArrayList allTasks = new ArrayList();

      if (preTasks != null)
      {
        allTasks.AddRange(preTasks);
      }
      if (rebootRequiredTasks != null)
      {
        allTasks.AddRange(rebootRequiredTasks);
      }
      if (postTasks != null)
      {
        allTasks.AddRange(postTasks);
      }

      tasks = (ICompletionTask[])allTasks.ToArray(typeof(ICompletionTask));

      return true;
    }

    /// <summary>
    /// Returns true without showing anything when no task needs prompting. Otherwise it lists each
    /// such task's description with a bullet under the title, and returns true only if the user
    /// picks OK in the warning box.
    /// </summary>
    private static bool PromptTasks(ICompletionTask[] tasks)
    {
      bool needsPrompting = false;
      bool userAccepted = true;

      string message = StaticManagers.StringManager.GetString("CompletionTask.PromptTitle") + System.Environment.NewLine;

      string bullet = StaticManagers.StringManager.GetString("CompletionTask.Bullet");

      foreach (ICompletionTask task in tasks)
      {
        if (task.NeedsPrompting)
          needsPrompting = true;

        if (task.NeedsPrompting)
          message = message + System.Environment.NewLine + bullet + task.Description;
      }

      if (needsPrompting)
      {
        message = message + System.Environment.NewLine + System.Environment.NewLine + StaticManagers.StringManager.GetString("Message.Text.ConfirmTasks");

        string Caption = StaticManagers.StringManager.GetString("Message.Caption.Warning");

        userAccepted = MessageBoxEx.Show(message, Caption, MessageBoxExButtons.OKCancel, MessageBoxIcon.Warning) == DialogResultEx.OK;
      }

      return userAccepted;
    }

    /// <summary>
    /// Re-splits the tasks. allTasks1 holds everything before the first rebooting task plus every
    /// rebooting task, and allTasks2 holds the non-rebooting tasks after it. For [A, R1, B, R2],
    /// allTasks1 is [A, R1, R2] and allTasks2 is [B]. Only allTasks1 executes here.
    /// </summary>
    private static bool PerformTasks(ICompletionTask[] tasks)
    {
      bool needsReboot = false;

      ArrayList allTasks1 = new ArrayList();
      ArrayList allTasks2 = new ArrayList();

      foreach(ICompletionTask task in tasks)
      {
        if (task.Reboots)
        {
          needsReboot = true;
          if (!allTasks1.Contains(task))
          {
            allTasks1.Add(task);
          }
        }
        else if (!needsReboot)
        {
          if (!allTasks1.Contains(task))
          {
            allTasks1.Add(task);
          }
        }
        else
        {
          if (!allTasks2.Contains(task))
          {
            allTasks2.Add(task);
          }
        }
      }

      CompletionTask.PerformTasksSanityCheck(allTasks1);
      CompletionTask.PerformTasksSanityCheck(allTasks2);

      // Saved before any task executes, so the file is already written when a rebooting task in
      // allTasks1 runs.
      Serialize((ICompletionTask[])allTasks2.ToArray(typeof(ICompletionTask)));

      foreach (ICompletionTask task in allTasks1)
      {
        if (!task.Execute())
        {
          // The first failed task stops the rest and deletes the saved file, so the later tasks do
          // not run at the next initialization.
          DeletePostRebootTasks();
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Writes nothing for a null or empty list. A missing file is first created through
    /// CreateAccessibleFile, and if that fails the tasks are dropped without notice.
    /// </summary>
    private static void Serialize(ICompletionTask[] tasks)
    {
      if (tasks != null && tasks.Length>0)
      {
        string filename = UserSharedDirectories.CurrentPowerDesk.FullName+@"\CompletionTasks.dat";

        if (!File.Exists(filename))
        {
          if (!Matrox.PowerDesk.Win32Wrapper.Win32Kernel.CreateAccessibleFile(filename))
            return;
        }

        FileStream stream = new FileStream(filename, FileMode.Open);
        BinaryFormatter binaryFormatter = new BinaryFormatter();

        binaryFormatter.Serialize(stream, tasks);

        stream.Close();
      }
    }

    private static void DeletePostRebootTasks()
    {
      string filename = UserSharedDirectories.CurrentPowerDesk.FullName+@"\CompletionTasks.dat";

      if (File.Exists(filename))
      {
        File.Delete(filename);
      }
    }

    /// <summary>
    /// Reads back the tasks saved by Serialize, limited to the types CompletionTasksBinder allows,
    /// then executes them in order and stops at the first one that fails. A file that cannot be
    /// read is logged and yields no tasks.
    /// </summary>
    internal static void ExecutePostRebootTasks()
    {
      string filename = UserSharedDirectories.CurrentPowerDesk.FullName+@"\CompletionTasks.dat";

      ICompletionTask[] tasks = new ICompletionTask[0];

      if (File.Exists(filename))
      {
        FileStream stream = new FileStream(filename, FileMode.Open);
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Binder = new CompletionTasksBinder();

        try
        {
          tasks = (ICompletionTask[])binaryFormatter.Deserialize(stream);
        }
        catch (System.Exception e)
        {
          Log.WriteException(e);
        }
        finally
        {
          stream.Close();
          // Deleted in every case, even after a read error, so a saved file is acted on at most
          // once.
          File.Delete(filename);
        }

        foreach(ICompletionTask task in tasks)
        {
          if (!task.Execute())
          {
            return;
          }
        }
      }
    }

    // Only lets the task file be read back as what Serialize writes: the tasks, the devices and
    // driver data they keep, and their points and sizes.
    private sealed class CompletionTasksBinder : SerializationBinder
    {
      /// <summary>
      /// Accepted by exact full type name; the assembly name passed to BindToType is not compared.
      /// </summary>
      private static readonly Type[] sTypes = { typeof(ICompletionTask[]), typeof(gcDrvCompletionTask), typeof(TaskInfo), typeof(ChangeMode), typeof(SetCursorPosInfo), typeof(DisplayMode), typeof(ModeChange), typeof(Point), typeof(Size) };

      /// <summary>
      /// Any other name resolves only to a type in Applier's own assembly that implements
      /// ICompletionTask or IDevice. Anything else throws SerializationException, which
      /// ExecutePostRebootTasks catches and logs.
      /// </summary>
      public override Type BindToType(string assemblyName, string typeName)
      {
        foreach (Type type in sTypes)
        {
          if (typeName == type.FullName)
            return type;
        }

        // The tasks and the devices they act on are private classes of the core.
        Type found = typeof(Applier).Assembly.GetType(typeName);
        if (found != null && (typeof(ICompletionTask).IsAssignableFrom(found) || typeof(IDevice).IsAssignableFrom(found)))
          return found;

        throw new SerializationException("Unexpected type in completion tasks file: " + typeName);
      }
    }

    /// <summary>
    /// sDone is changed only through the Synchronized accessors of Done, and sWorking only through
    /// Working; both lock the Applier type.
    /// </summary>
    private static ApplierEventHandler sDone;
    private static bool sWorking;
  }

  /// <summary>
  /// Lifetime plug-in whose Initialize runs the saved post-reboot tasks and reports true. Start
  /// only returns true, and Stop does nothing.
  /// </summary>
  internal class TasksAtReboot : System.MarshalByRefObject, ILifetimePlugIn
  {
    bool ILifetimePlugIn.Initialize()
    {
      Applier.ExecutePostRebootTasks();
      return true;
    }
    bool ILifetimePlugIn.Start()
    {
      return true;
    }
    void ILifetimePlugIn.Stop()
    {
    }
  }
}
