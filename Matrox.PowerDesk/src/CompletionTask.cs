/*
 * Turns completion tasks reported by the display driver into ICompletionTask objects and runs
 * them. FromDriverData wraps each driver record in a serializable proxy that keeps the IDisplay
 * and the raw record. The proxy builds the concrete task through FromProxyData only when it is
 * first compared, hashed, described or asked whether it reboots, and it rebuilds that task on
 * every Execute so the action uses the devices as they are at that moment. FromProxyData picks a
 * private task class by lTaskID and resolves output-bound tasks through the adapter's output at
 * the record's output index. PerformTasksSanityCheck takes a list of such proxies and drops
 * display resets that a mode change on the same output makes unneeded. Each task class says
 * whether the user must be prompted, gives a description and reports whether it reboots, and its
 * Execute runs the action and returns whether it succeeded.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk
{
    /// <summary>
    /// Completion tasks the driver asks for; each value is the driver's completion task id.
    /// </summary>
    public enum eEscDrvCompletionType
    {
        /// <summary>
        /// FromProxyData, PerformTasksSanityCheck and the task constructors compare lTaskID with
        /// these values cast to int or uint, so each member must keep the driver's id. A member
        /// with no matching case in FromProxyData falls to the default branch and becomes a no-op
        /// task.
        /// </summary>
        Nop                         = CompletionTaskID.COMPTASKID_NONE,
        DisplayReset                = CompletionTaskID.COMPTASKID_RESETDISPLAY,
        ModeChange                  = CompletionTaskID.COMPTASKID_CHANGEMODE,
        RebuildModeList             = CompletionTaskID.COMPTASKID_REBUILDMODELIST,
        ResetCursorShape            = CompletionTaskID.COMPTASKID_RESETCURSOR,
        Reboot                      = CompletionTaskID.COMPTASKID_REBOOT,
        SetCursorPosition           = CompletionTaskID.COMPTASKID_SETCURSORPOS,
        AttachAllVirtualDisplays    = CompletionTaskID.COMPTASKID_ATTACHSECONDARY,
        ApplyNearestValidMode       = CompletionTaskID.COMPTASKID_APPLYNEARESTVALIDMODE,
        ResetShellIconCache         = CompletionTaskID.COMPTASKID_RESET_SHELLICONCACHE,
        ModeChangeInRegistry        = CompletionTaskID.COMPTASKID_CHANGEMODE_REGISTRY,
        ShutDown                    = CompletionTaskID.COMPTASKID_SHUTDOWN
    }

    /// <summary>
    /// Static holder for the factory methods and the private task classes. The private constructor
    /// prevents instances, so callers only ever see ICompletionTask values.
    /// </summary>
    public sealed class CompletionTask
    {
        private CompletionTask() { }

        /// <summary>
        /// Ids of the tasks the driver notifies that are handled where they are received
        /// (DisplayNotifications) rather than executed as completion tasks.
        /// </summary>
        public enum TaskId
        {
            PanLock                 = CompletionTaskID.COMPTASKID_PANLOCK,
            StartWindowTracking     = CompletionTaskID.COMPTASKID_WINDOW_TRACK_START,
            StopWindowTracking      = CompletionTaskID.COMPTASKID_WINDOW_TRACK_STOP,
            CheckOverlay            = 16,
            /// <summary>
            /// ActiveDisplayChanged is named in a case label of FromProxyData that shares the
            /// default branch, so such a record becomes a no-op task.
            /// </summary>
            ActiveDisplayChanged    = 17
        }

        /// <summary>
        /// This must currently be static since ICompletionTask is an interface.
        /// </summary>
        public static void PerformTasksSanityCheck(ArrayList tasks)
        {
            // The first pass collects display-reset and mode-change proxies into these two lists.
            // The removal pass then iterates over the lists and only mutates tasks, which it no
            // longer iterates.
            ArrayList mcDesktopTasks = new ArrayList();
            ArrayList mcSettingTasks = new ArrayList();

            // The settings need to be modified only if we change the desktop
            // back up afterwards.
            foreach (ICompletionTask dTask in tasks)
            {
                // A non-proxy entry throws here, in the first loop. Removals happen only in the
                // second loop, so a rejected list is left unchanged.
                CompletionTaskProxy cTaskProxy = dTask as CompletionTaskProxy;
                if (cTaskProxy != null)
                {
                    // Proxies with any other id are neither collected nor removed, so they stay in
                    // tasks untouched.
                    if (cTaskProxy.mTask.lTaskID == (uint)eEscDrvCompletionType.DisplayReset)
                    {
                        mcDesktopTasks.Add(cTaskProxy);
                    }
                    else if (cTaskProxy.mTask.lTaskID == (uint)eEscDrvCompletionType.ModeChange)
                    {
                        mcSettingTasks.Add(cTaskProxy);
                    }
                }
                else
                {
                    // This method is only supposed to be used to sanity check
                    // tasks that are currently applied.
                    throw new ApplicationException("PerformTasksSanityCheck can be done on proxy objects only in this scope");
                }
            }
            // Every reset is paired with every mode change. Example: a reset and a mode change
            // both on display D with output index 1 leave only the mode change, while a reset on
            // output 0 of D stays.
            foreach (CompletionTaskProxy mDesktopProxy in mcDesktopTasks)
            {
                foreach (CompletionTaskProxy mSettingProxy in mcSettingTasks)
                {
                    // A display reset is dropped when a mode change targets the same output,
                    // because the mode change already puts that output back up. Each reset is
                    // removed at most once, then the inner loop stops.
                    if (mDesktopProxy.mDisplay.Equals(mSettingProxy.mDisplay) && mDesktopProxy.mTask.poTaskInfo.ulOutputIndex == mSettingProxy.mTask.poTaskInfo.ulOutputIndex)
                    {
                        // ArrayList.Remove finds the element through Equals, and
                        // CompletionTaskProxy.Equals compares real tasks. This call can therefore
                        // build the real task of each proxy it compares against.
                        tasks.Remove(mDesktopProxy);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns every driver record into a proxy and keeps the input order. An empty array gives
        /// an empty array. A null element makes the single-record overload throw
        /// ArgumentNullException, and then no array is returned.
        /// </summary>
        public static ICompletionTask[] FromDriverData(IDisplay display, gcDrvCompletionTask[] tasks)
        {
            if (tasks == null)
                throw new ArgumentNullException("tasks");

            ArrayList cTasks = new ArrayList();
            foreach (gcDrvCompletionTask cTask in tasks)
            {
                cTasks.Add(FromDriverData(display, cTask));
            }

            // ToArray with the element type yields a typed ICompletionTask[] rather than object[],
            // which is what lets this cast succeed.
            return (ICompletionTask[])cTasks.ToArray(typeof(ICompletionTask));
        }

        /// <summary>
        /// The task is not resolved yet: the proxy stores the display and the raw record and leaves
        /// the choice of task class to FromProxyData. The proxy constructor rejects a null display.
        /// </summary>
        public static ICompletionTask FromDriverData(IDisplay display, gcDrvCompletionTask task)
        {
            if (task == null)
                throw new ArgumentNullException("task");

            return new CompletionTaskProxy(display, task);
        }

        // Note that one should not maintain any info on the IDisplay between these two calls
        // everything has to be re-gotten
        public static ICompletionTask FromProxyData(IDisplay display, gcDrvCompletionTask task)
        {
            if (task == null)
                throw new ArgumentNullException("task");

            ICompletionTask cTask;
            // The output-bound ids break out with cTask set and reach the final return: mode
            // change, mode change in registry, nearest valid mode, rebuild mode list and display
            // reset. Every other case returns directly.
            switch (task.lTaskID)
            {
                        
                case ((int)eEscDrvCompletionType.ModeChange):
                {
                    try
                    {
                        // The chain runs in four steps. The given display becomes a
                        // PowerDesk-compatible display, its adapter gives the output at the
                        // record's output index, the output gives the attached output, and that
                        // yields the display the task is bound to. That display comes from the
                        // output, not from the argument. Any exception in the chain or in the task
                        // constructor is replaced by an ApplicationException with a fixed message,
                        // and the original exception is dropped.
                        IPowerDeskCompatibleDisplay pdhDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        IOutput output = Output.FromAdapter(pdhDisplay.PowerDeskCompatibleAdapter, task.poTaskInfo.ulOutputIndex);
                        IAttachedOutput attachedOutput = AttachedOutput.FromOutput(output);
                        // This constructor rejects any record whose id is not ModeChange. The
                        // switch has already matched that id here.
                        cTask = new CompletionTaskModeChange(attachedOutput.PowerDeskCompatibleDisplay, task);
                    }
                    catch
                    {
                        throw new ApplicationException("Requested completion task output index invalid");
                    }
                    break;
                }
                case ((int)eEscDrvCompletionType.ModeChangeInRegistry):
                {
                    try
                    {
                        // Resolution is the same as in the ModeChange case. Only the task class
                        // differs, and that class writes the mode through ChangeModeInRegistry.
                        IPowerDeskCompatibleDisplay pdhDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        IOutput output = Output.FromAdapter(pdhDisplay.PowerDeskCompatibleAdapter, task.poTaskInfo.ulOutputIndex);
                        IAttachedOutput attachedOutput = AttachedOutput.FromOutput(output);
                        cTask = new CompletionTaskModeChangeInRegistry(attachedOutput.PowerDeskCompatibleDisplay, task);
                    }
                    catch
                    {
                        throw new ApplicationException("Requested completion task output index invalid");
                    }
                    break;
                }
                case ((int)eEscDrvCompletionType.ApplyNearestValidMode):
                {
                    try
                    {
                        IPowerDeskCompatibleDisplay pdhDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        IOutput output = Output.FromAdapter(pdhDisplay.PowerDeskCompatibleAdapter, task.poTaskInfo.ulOutputIndex);
                        IAttachedOutput attachedOutput = AttachedOutput.FromOutput(output);
                        // Only the display is passed on. The target mode is worked out from the
                        // display's current mode when Execute runs, not read from the record.
                        cTask = new CompletionTaskApplyNearestValidMode(attachedOutput.PowerDeskCompatibleDisplay);
                    }
                    catch
                    {
                        throw new ApplicationException("Requested completion task output index invalid");
                    }
                    break;
                }
                case ((int)eEscDrvCompletionType.Nop):
                {
                    // Tasks that need no device take nothing from the record and return without
                    // touching display.
                    return new CompletionTaskNop();
                }
                case ((int)eEscDrvCompletionType.Reboot):
                {
                    // The reboot and shut-down tasks are the only ones here whose Reboots is true,
                    // and both always report NeedsPrompting as true.
                    return new CompletionTaskReboot();
                }
                case ((int)eEscDrvCompletionType.ShutDown):
                {
                    return new CompletionTaskShutDown();
                }
                case ((int)eEscDrvCompletionType.RebuildModeList):
                {
                    try
                    {
                        IPowerDeskCompatibleDisplay pdhDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        IOutput output = Output.FromAdapter(pdhDisplay.PowerDeskCompatibleAdapter, task.poTaskInfo.ulOutputIndex);
                        IAttachedOutput attachedOutput = AttachedOutput.FromOutput(output);
                        // The record's output index only selects the display. The rebuild itself
                        // takes no further data from the record.
                        cTask = new CompletionTaskRebuildModeList(attachedOutput.PowerDeskCompatibleDisplay);
                    }
                    catch
                    {
                        throw new ApplicationException("Requested completion task output index invalid");
                    }
                    break;
                }
                case ((int)eEscDrvCompletionType.ResetCursorShape):
                {
                    return new CompletionTaskResetCursorShape();
                }
                case ((int)eEscDrvCompletionType.DisplayReset):
                {
                    try
                    {
                        IPowerDeskCompatibleDisplay pdhDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        IOutput output = Output.FromAdapter(pdhDisplay.PowerDeskCompatibleAdapter, task.poTaskInfo.ulOutputIndex);
                        IAttachedOutput attachedOutput = AttachedOutput.FromOutput(output);
                        // A reset keeps no mode data, and its Execute only re-enables the resolved
                        // display. PerformTasksSanityCheck may already have removed such a proxy
                        // from its list.
                        cTask = new CompletionTaskDisplayReset(attachedOutput.PowerDeskCompatibleDisplay);
                    }
                    catch
                    {
                        throw new ApplicationException("Requested completion task output index invalid");
                    }
                    break;
                }
                case ((int)eEscDrvCompletionType.SetCursorPosition):
                {
                    // This call is not wrapped in try, so a failure of AttachedDisplay.FromDisplay
                    // leaves this method with its own exception. The constructor reads the cursor
                    // coordinates from the record.
                    return new CompletionTaskSetCursorPosition(AttachedDisplay.FromDisplay(display), task);
                }
                case ((int)eEscDrvCompletionType.AttachAllVirtualDisplays):
                {
                    // Bound to the display the record came with, not to an output. Execute walks
                    // that display's adapter.
                    return new CompletionTaskAttachSiblingsDisplays(AttachedDisplay.FromDisplay(display));
                }
                case ((int)eEscDrvCompletionType.ResetShellIconCache):
                {
                    return new CompletionTaskResetShellIconCache();
                }
                case ((int)CompletionTask.TaskId.ActiveDisplayChanged):
                default:
                {
                    // The active display change and ids this factory does not know ask for no
                    // work here, so they give a task that does nothing.
                    return new CompletionTaskNop();
                }
            }

            // Only the five output-bound cases reach this line, and each of them has either set
            // cTask or thrown.
            return cTask;
        }
        /// <summary>
        /// This allows the delay in retrieving the IDisplays
        /// when the CompletionTasks are deserialized.
        /// Upon end of serialization, gcDisplays should be
        /// initialized if they have not been already
        /// </summary>
        [Serializable]
        private class CompletionTaskProxy : ICompletionTask
        {
            /// <summary>
            /// Kept so the real task can be rebuilt at any time. PerformTasksSanityCheck reads this
            /// field and mTask directly to match resets with mode changes.
            /// </summary>
            public readonly IDisplay mDisplay;
            /// <summary>
            /// The raw driver record. This constructor does not check it for null; FromDriverData
            /// does.
            /// </summary>
            public readonly gcDrvCompletionTask mTask;
            /// <summary>
            /// The cached real task. It is null until first needed, is built by
            /// CreateRealCompletionTask and is replaced on every Execute.
            /// </summary>
            private ICompletionTask mRealCompletionTask;

            public CompletionTaskProxy(IDisplay display, gcDrvCompletionTask task)
            {
                if (display == null)
                    throw new ArgumentNullException("display");

                mDisplay = display;
                mTask = task;
            }

            /// <summary>
            /// Two proxies are equal when their real tasks are equal, so proxies for different
            /// records can compare equal, such as two resets that resolve to the same attached
            /// display. Comparing builds the real task on both sides if needed, and that build can
            /// throw.
            /// </summary>
            public override bool Equals(object src)
            {
                if ((null == src) || !(src is CompletionTask.CompletionTaskProxy))
                {
                    return false;
                }
                CompletionTask.CompletionTaskProxy src2 = (CompletionTask.CompletionTaskProxy) src;
                return this.RealCompletionTask.Equals(src2.RealCompletionTask);
            }
            /// <summary>
            /// Matches Equals by hashing the real task, which is built first if needed.
            /// </summary>
            public override int GetHashCode()
            {
                return this.RealCompletionTask.GetHashCode();
            }
            /// <summary>
            /// Builds the real task on first access and returns the cached one after that.
            /// </summary>
            public ICompletionTask RealCompletionTask
            {
                get
                {
                    if (mRealCompletionTask == null)
                    {
                        CreateRealCompletionTask();
                    }
                    return mRealCompletionTask;
                }
            }

            /// <summary>
            /// Builds the real task from the stored display and record. On a first failure it logs,
            /// raises the device-change notification and tries once more. If the second attempt
            /// throws, the exception leaves this method and mRealCompletionTask keeps its earlier
            /// value.
            /// </summary>
            private void CreateRealCompletionTask()
            {
                try
                {
                    mRealCompletionTask = CompletionTask.FromProxyData(mDisplay, mTask);
                }
                catch
                {
                    Log.WriteLine("Device objects may be invalid during the transition."
                        + "The device cache will be invalidated, and the completion" 
                        + "task will be rebuilt with the refreshed devices.");
                    CustomSystemEvents.OnDeviceChange();
                    // This second call is outside any try, so its failure reaches whichever caller
                    // asked for the task: Equals, GetHashCode, Execute or a property.
                    mRealCompletionTask = CompletionTask.FromProxyData(mDisplay, mTask);
                }
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    // Uses the cached real task when one exists, so the answer reflects the
                    // devices at the time the task was first built.
                    return this.RealCompletionTask.NeedsPrompting;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return this.RealCompletionTask.Description;
                }
            }

            bool ICompletionTask.Execute()
            {
                // Execute always rebuilds, even when a cached task exists, so the action runs
                // against devices looked up now. The RealCompletionTask read below then returns
                // this new task.
                CreateRealCompletionTask();
                return this.RealCompletionTask.Execute();
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    // The same lazy build as in RealCompletionTask, written out in place.
                    if (mRealCompletionTask == null)
                    {
                        CreateRealCompletionTask();
                    }
                    return mRealCompletionTask.Reboots;
                }
            }
        }

        /// <summary>
        /// Does nothing and always succeeds. FromProxyData returns it for Nop, for the active
        /// display change and for unknown ids.
        /// </summary>
        [Serializable]
        private class CompletionTaskNop : ICompletionTask
        {
            public CompletionTaskNop()
            {
            }

            /// <summary>
            /// Every Nop equals every other Nop, and GetHashCode returns the type's hash, so equal
            /// instances hash alike. The reboot, shut-down, cursor-shape and icon-cache tasks use
            /// the same pattern.
            /// </summary>
            public override bool Equals(object src)
            {
                if ((null == src) || !(src is CompletionTask.CompletionTaskNop))
                {
                    return false;
                }
                return true;
            }
            public override int GetHashCode()
            {
                return this.GetType().GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    return false;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return "";
                }
            }

            bool ICompletionTask.Execute()
            {
                return true;
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Re-enables one attached display. Execute returns whatever ReEnable reports.
        /// </summary>
        [Serializable]
        private class CompletionTaskDisplayReset : ICompletionTask
        {
            private IAttachedDisplay mDisplay;

            public CompletionTaskDisplayReset(IAttachedDisplay display)
            {
                if (display == null)
                    throw new ArgumentNullException("display");

                mDisplay = display;
            }

            public IAttachedDisplay AttachedDisplay
            {
                get { return mDisplay; }
            }

            /// <summary>
            /// Two resets are equal when their displays are equal. Proxy comparisons therefore
            /// treat resets of the same attached display as the same task.
            /// </summary>
            public override bool Equals(object src)
            {
                if ((null == src) || !(src is CompletionTask.CompletionTaskDisplayReset))
                {
                    return false;
                }
                CompletionTask.CompletionTaskDisplayReset src2 = (CompletionTask.CompletionTaskDisplayReset) src;
                return this.mDisplay.Equals(src2.mDisplay);
            }
            public override int GetHashCode()
            {
                return mDisplay.GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    return false;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return "";
                }
            }

            bool ICompletionTask.Execute()
            {
                return mDisplay.ReEnable();
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Applies a requested display mode to one attached display, describes the change through
        /// localized templates and retries without a refresh rate when the full request fails.
        /// </summary>
        [Serializable]
        private class CompletionTaskModeChange : ICompletionTask
        {
            private IAttachedDisplay mDisplay;
            private ModeChange mModeChange;

            /// <summary>
            /// Takes a ready ModeChange and checks nothing, unlike the record-based constructor
            /// below.
            /// </summary>
            public CompletionTaskModeChange(IAttachedDisplay display, ModeChange modeChange)
            {
                this.mDisplay = display; //allowing invalid displays for the driver to do the error, since it seems sometimes D3D likes to show disabled heads
                this.mModeChange = modeChange;
            }

            public CompletionTaskModeChange(IAttachedDisplay display, gcDrvCompletionTask task)
            {
                if (display == null)
                {
                    throw new ArgumentNullException("display");
                }
                if (task == null)
                {
                    throw new ArgumentNullException("task");
                }
                // Rejects records of any other kind. The id is compared as uint.
                if (task.lTaskID != (uint) eEscDrvCompletionType.ModeChange)
                {
                    throw new ArgumentException("Task ID does not denote a \"display mode change\" task.", "task");
                }

                this.mDisplay = display; //allowing invalid displays for the driver to do the error, since it seems sometimes D3D likes to show disabled heads
                // A zero field counts as unspecified. Depth 0 with refresh 0 gives a size-only
                // change, refresh 0 alone gives size and depth, and anything else uses all three
                // even when depth is 0. Example: 1280 by 1024 with depth 32 and refresh 0 gives
                // size and depth with no frequency.
                if ((task.poTaskInfo.poChange.poMode.iPixelDepth == 0) && (task.poTaskInfo.poChange.poMode.iRefreshRate == 0))
                {
                    this.mModeChange = new ModeChange(new Size(task.poTaskInfo.poChange.poMode.iDisplayWidth, task.poTaskInfo.poChange.poMode.iDisplayHeight));
                }
                else if (task.poTaskInfo.poChange.poMode.iRefreshRate == 0)
                {
                    this.mModeChange = new ModeChange(new Size(task.poTaskInfo.poChange.poMode.iDisplayWidth, task.poTaskInfo.poChange.poMode.iDisplayHeight), task.poTaskInfo.poChange.poMode.iPixelDepth);
                }
                else
                {
                    this.mModeChange = new ModeChange(new Size(task.poTaskInfo.poChange.poMode.iDisplayWidth, task.poTaskInfo.poChange.poMode.iDisplayHeight), task.poTaskInfo.poChange.poMode.iPixelDepth, task.poTaskInfo.poChange.poMode.iRefreshRate);
                }
            }

            public IAttachedDisplay AttachedDisplay
            {
                get { return mDisplay; }
            }

            public override bool Equals(object src)
            {
                if ((null == src) || !(src is CompletionTask.CompletionTaskModeChange))
                {
                    return false;
                }
                CompletionTask.CompletionTaskModeChange src2 = (CompletionTask.CompletionTaskModeChange) src;
                return ((this.mDisplay.Equals(src2.mDisplay)) && this.mModeChange.Equals(src2.mModeChange));
            }
            public override int GetHashCode()
            {
                // Sum of the two hashes. In C#'s default unchecked context an overflow wraps
                // instead of throwing.
                return this.mDisplay.GetHashCode() + this.mModeChange.GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                // Prompts when the size differs from the current mode, or when a depth was given
                // and differs. A change of refresh rate alone does not prompt: the current mode
                // 1024 by 768, 32 bit at 60 Hz with a request for 75 Hz gives false.
                get
                {
                    bool isDesktopChange = false;
                    bool isColorDepthChange = false;
                    isDesktopChange = !mDisplay.Mode.Size.Equals(this.mModeChange.Size);
                    isColorDepthChange = mModeChange.PixelDepthSpecified && !(mDisplay.Mode.PixelDepth == mModeChange.PixelDepth);
                    return isDesktopChange || isColorDepthChange;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    bool isDesktopChange = false;
                    bool isColorDepthChange = false;
                    bool isRefreshChange = false;
                    string strRet = "";

                    isDesktopChange = !mDisplay.Mode.Size.Equals(this.mModeChange.Size);
                    isColorDepthChange = mModeChange.PixelDepthSpecified && !(mDisplay.Mode.PixelDepth == mModeChange.PixelDepth);
                    // The refresh flag counts only when the request specified a frequency. The
                    // size and depth flags are computed as in NeedsPrompting.
                    isRefreshChange = mModeChange.FrequencySpecified && !(mDisplay.Mode.Frequency == mModeChange.Frequency);

                    // Picks the template for the exact set of changed parts, with the most
                    // combined sets tested first, so each combination of flags matches at most one
                    // branch. Example: size and refresh changed with depth equal picks
                    // WidthHeightRefresh with width, height and frequency. When nothing differs,
                    // strRet stays empty.
                    if (isDesktopChange && isColorDepthChange && isRefreshChange)
                    {
                        string strTemplate = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.WidthHeightBppRefresh");
                        strRet = String.Format(strTemplate, mModeChange.Size.Width, mModeChange.Size.Height, mModeChange.PixelDepth, mModeChange.Frequency);
                    }
                    else if (isDesktopChange && isColorDepthChange)
                    {
                        string strTemplate = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.WidthHeightBpp");
                        strRet = String.Format(strTemplate, mModeChange.Size.Width, mModeChange.Size.Height, mModeChange.PixelDepth);
                    }
                    else if (isDesktopChange && isRefreshChange)
                    {
                        string strTemplate = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.WidthHeightRefresh");
                        strRet = String.Format(strTemplate, mModeChange.Size.Width, mModeChange.Size.Height, mModeChange.Frequency);
                    }         
                    else if (isColorDepthChange && isRefreshChange)
                    {
                        string strTemplate = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.BppRefresh");
                        strRet = String.Format(strTemplate, mModeChange.PixelDepth, mModeChange.Frequency);
                    }
                    else if (isColorDepthChange)
                    {
                        string strTemplate = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.Bpp");
                        strRet = String.Format(strTemplate, mModeChange.PixelDepth);
                    }         
                    else if (isRefreshChange)
                    {
                        string strTemplate = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.Refresh");
                        strRet = String.Format(strTemplate, mModeChange.Frequency);
                    }
                    else if (isDesktopChange)
                    {
                        string strTemplate = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.WidthHeight");
                        strRet = String.Format(strTemplate, mModeChange.Size.Width, mModeChange.Size.Height);
                    }

                    // The part text goes into a per-display template whose first argument is the
                    // desktop index.
                    string strTemplateFinal = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.ForDisplay");
                    return String.Format(strTemplateFinal, mDisplay.DesktopIndex, strRet);
                }
            }

            bool ICompletionTask.Execute()
            {
                // The first attempt uses the mode as requested, including any frequency.
                bool bRet = mDisplay.ChangeMode(this.mModeChange);
                if (!bRet)
                {
                    // The fallback runs only when the request included a frequency, so a failed
                    // request without one returns false. The retry keeps size and depth and
                    // returns its own result.
                    if (mModeChange.FrequencySpecified)
                    {
                        // This is very odd, we were asking for a mode change which included a frequency.
                        // just in case, we retry without the refresh rate ...
                        ModeChange mcDesktopModeChange = new ModeChange(mModeChange.Size, mModeChange.PixelDepth);
                        bRet = mDisplay.ChangeMode(mcDesktopModeChange);
                        return bRet;
                    }
                }
                return bRet;
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds the mode, compares, prompts and describes the same way as
        /// CompletionTaskModeChange. Its Execute writes the mode through ChangeModeInRegistry and
        /// does not retry.
        /// </summary>
        [Serializable]
        private class CompletionTaskModeChangeInRegistry : ICompletionTask
        {
            IAttachedDisplay mDisplay;
            ModeChange mModeChange;

            public CompletionTaskModeChangeInRegistry(IAttachedDisplay display, gcDrvCompletionTask task)
            {
                if (display == null) throw new ArgumentNullException("display");
                if (task == null) throw new ArgumentNullException("task");
                if (task.lTaskID != (uint)eEscDrvCompletionType.ModeChangeInRegistry)
                    throw new ArgumentException("Task ID does not denote a \"display mode change in registry\" task.", "task");

                this.mDisplay = display; //allowing invalid displays for the driver to do the error, since it seems sometimes D3D likes to show disabled heads
                // The same zero-means-unspecified rules for depth and refresh as in
                // CompletionTaskModeChange.
                if ((task.poTaskInfo.poChange.poMode.iPixelDepth == 0) && (task.poTaskInfo.poChange.poMode.iRefreshRate == 0))
                {
                    mModeChange = new ModeChange(new Size(task.poTaskInfo.poChange.poMode.iDisplayWidth, task.poTaskInfo.poChange.poMode.iDisplayHeight));
                }
                else if (task.poTaskInfo.poChange.poMode.iRefreshRate == 0)
                {
                    mModeChange = new ModeChange(new Size(task.poTaskInfo.poChange.poMode.iDisplayWidth, task.poTaskInfo.poChange.poMode.iDisplayHeight), task.poTaskInfo.poChange.poMode.iPixelDepth);
                }
                else
                {
                    mModeChange = new ModeChange(new Size(task.poTaskInfo.poChange.poMode.iDisplayWidth, task.poTaskInfo.poChange.poMode.iDisplayHeight), task.poTaskInfo.poChange.poMode.iPixelDepth, task.poTaskInfo.poChange.poMode.iRefreshRate);
                }
            }

            public override bool Equals(object src)
            {
                if (null == src || !(src is CompletionTask.CompletionTaskModeChangeInRegistry))
                {
                    return false;
                }
                CompletionTask.CompletionTaskModeChangeInRegistry src2 = (CompletionTask.CompletionTaskModeChangeInRegistry)src;
                return (this.mDisplay.Equals(src2.mDisplay) && this.mModeChange.Equals(src2.mModeChange));
            }
            public override int GetHashCode()
            {
                return this.mDisplay.GetHashCode() + this.mModeChange.GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    bool bDesktopChange = false;
                    bool bColorDepthChange = false;
                    bDesktopChange = !this.mDisplay.Mode.Size.Equals(this.mModeChange.Size);
                    bColorDepthChange = this.mModeChange.PixelDepthSpecified && !(mDisplay.Mode.PixelDepth == this.mModeChange.PixelDepth);
                    return (bDesktopChange || bColorDepthChange);
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    bool bDesktopChange = false;
                    bool bColorDepthChange = false;
                    bool bRefreshChange = false;
                    string sMsg = "";

                    bDesktopChange = !this.mDisplay.Mode.Size.Equals(this.mModeChange.Size);
                    bColorDepthChange = this.mModeChange.PixelDepthSpecified && !(mDisplay.Mode.PixelDepth == this.mModeChange.PixelDepth);
                    bRefreshChange = this.mModeChange.FrequencySpecified && !(mDisplay.Mode.Frequency == this.mModeChange.Frequency);

                    if (bDesktopChange && bColorDepthChange && bRefreshChange)
                    {
                        string sFormat = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.WidthHeightBppRefresh");
                        sMsg = String.Format(sFormat, mModeChange.Size.Width, mModeChange.Size.Height, mModeChange.PixelDepth, mModeChange.Frequency);
                    }
                    else if (bDesktopChange && bColorDepthChange)
                    {
                        string sFormat = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.WidthHeightBpp");
                        sMsg = String.Format(sFormat, mModeChange.Size.Width, mModeChange.Size.Height, mModeChange.PixelDepth);
                    }
                    else if (bDesktopChange && bRefreshChange)
                    {
                        string sFormat = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.WidthHeightRefresh");
                        sMsg = String.Format(sFormat, mModeChange.Size.Width, mModeChange.Size.Height, mModeChange.Frequency);
                    }
                    else if (bColorDepthChange && bRefreshChange)
                    {
                        string sFormat = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.BppRefresh");
                        sMsg = String.Format(sFormat, mModeChange.PixelDepth, mModeChange.Frequency);
                    }
                    else if (bColorDepthChange)
                    {
                        string sFormat = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.Bpp");
                        sMsg = String.Format(sFormat, mModeChange.PixelDepth);
                    }
                    else if (bRefreshChange)
                    {
                        string sFormat = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.Refresh");
                        sMsg = String.Format(sFormat, mModeChange.Frequency);
                    }
                    else if (bDesktopChange)
                    {
                        string sFormat = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.WidthHeight");
                        sMsg = String.Format(sFormat, mModeChange.Size.Width, mModeChange.Size.Height);
                    }

                    string sFormatFinal = StaticManagers.StringManager.GetString("CompletionTask.ChangeMode.Format.ForDisplay");
                    return String.Format(sFormatFinal, mDisplay.DesktopIndex, sMsg);
                }
            }

            bool ICompletionTask.Execute()
            {
                // Returns the result of the registry write directly.
                return mDisplay.ChangeModeInRegistry(this.mModeChange);
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Moves a display from its current mode to the nearest valid mode that
        /// FindNearestValidModeChange computes.
        /// </summary>
        [Serializable]
        private class CompletionTaskApplyNearestValidMode : ICompletionTask
        {
            IAttachedDisplay mDisplay;

            public CompletionTaskApplyNearestValidMode(IAttachedDisplay display)
            {
                if (null == display) throw new ArgumentNullException("display");

                this.mDisplay = display;
            }

            public override bool Equals(object src)
            {
                if (null == src || !(src is CompletionTask.CompletionTaskApplyNearestValidMode))
                {
                    return false;
                }
                CompletionTask.CompletionTaskApplyNearestValidMode src2 = (CompletionTask.CompletionTaskApplyNearestValidMode)src;
                return this.mDisplay.Equals(src2.mDisplay);
            }

            public override int GetHashCode()
            {
                return mDisplay.GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    // Always true. The mode this task will set is not known until Execute computes
                    // it.
                    return true;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    string strFormat = StaticManagers.StringManager.GetString("CompletionTask.ApplyNearestValidMode.Format.ForDisplay");
                    return String.Format(strFormat, mDisplay.DesktopIndex);
                }
            }

            bool ICompletionTask.Execute()
            {
                // Makes two equal copies of the current mode. The first stays as the reference and
                // the second is adjusted in place through ref, so comparing them shows whether the
                // current mode was already valid.
                ModeChange nearestModeChange = new ModeChange(mDisplay.Mode.Size, mDisplay.Mode.PixelDepth, mDisplay.Mode.Frequency);
                ModeChange validatedModeChange = new ModeChange(mDisplay.Mode.Size, mDisplay.Mode.PixelDepth, mDisplay.Mode.Frequency);
                ModeChange.FindNearestValidModeChange(mDisplay, ref validatedModeChange);

                // No mode change required, just comeback
                if (nearestModeChange.Equals(validatedModeChange))
                {
                    return true;
                }

                // The same fallback as CompletionTaskModeChange: a failed change that had a
                // frequency is retried with size and depth only, and a failed change without one
                // returns false.
                if (mDisplay.ChangeMode(validatedModeChange))
                {
                    return true;
                }
                else
                {
                    if (validatedModeChange.FrequencySpecified)
                    {
                        // This is very odd, we were asking for a mode change which included a frequency.
                        // just in case, we retry without the refresh rate ...
                        ModeChange mcDesktopModeChange = new ModeChange(validatedModeChange.Size, validatedModeChange.PixelDepth);
                        return mDisplay.ChangeMode(mcDesktopModeChange);
                    }
                }
                return false;
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Asks Windows to restart and then closes this application.
        /// </summary>
        [Serializable]
        private class CompletionTaskReboot : ICompletionTask
        {
            public CompletionTaskReboot()
            {
            }

            public override bool Equals(object src)
            {
                if ((null == src) || !(src is CompletionTask.CompletionTaskReboot))
                {
                    return false;
                }
                return true;
            }
                
            public override int GetHashCode()
            {
                return this.GetType().GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    return true;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return StaticManagers.StringManager.GetString("CompletionTask.Reboot");
                }
            }

            bool ICompletionTask.Execute()
            {
                // Application.Exit runs whether or not the reboot call succeeded, and the reboot
                // result is what the caller gets.
                bool rebooted = Win32System.RebootWindows();
                // Close the main application to prevent template saving
                // from continuing in the event that we are not giving control
                // back to the OS.
                Application.Exit();
                return rebooted;
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Works like the reboot task but calls ShutDownWindows, then exits the application
        /// whatever the outcome.
        /// </summary>
        [Serializable]
        private class CompletionTaskShutDown : ICompletionTask
        {
            public CompletionTaskShutDown()
            {
            }

            public override bool Equals(object src)
            {
                if ((null == src)
                    || !(src is CompletionTask.CompletionTaskShutDown))
                {
                    return false;
                }
                return true;
            }

            public override int GetHashCode()
            {
                return this.GetType().GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    return true;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return StaticManagers.StringManager.GetString("CompletionTask.ShutDown");
                }
            }

            bool ICompletionTask.Execute()
            {
                bool shutDown = Win32System.ShutDownWindows();
                // Close the main application to prevent template saving
                // from continuing in the event that we are not giving control
                // back to the OS.
                Application.Exit();

                return shutDown;
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Makes Windows enumerate every mode of one display by name, for the refresh that
        /// enumeration triggers.
        /// </summary>
        [Serializable]
        private class CompletionTaskRebuildModeList : ICompletionTask
        {
            IAttachedDisplay mDisplay;

            public CompletionTaskRebuildModeList(IAttachedDisplay display)
            {
                if (null == display) throw new ArgumentNullException("display");

                this.mDisplay = display;
            }

            public override bool Equals(object src)
            {
                if ((null == src) || !(src is CompletionTask.CompletionTaskRebuildModeList))
                {
                    return false;
                }
                CompletionTask.CompletionTaskRebuildModeList src2 = (CompletionTask.CompletionTaskRebuildModeList) src;
                return this.mDisplay.Equals(src2.mDisplay);
            }
            public override int GetHashCode()
            {
                return this.mDisplay.GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    return false;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return "";
                }
            }

            bool ICompletionTask.Execute()
            {
                // Don't do the equivalent of a ChangeDisplaySettingsEx(NULL, CDS_RESET),
                // this is changing settings on all displays, which is supposed to suspend any 
                // changes made by Powerdesk before the call. We should be calling EnumDisplaySetingsEx with null
                // to refresh the list per device.
                // Microsoft also warns on that API call, and prefers using the device name

                // Force a refresh of the mode list by enumerating the modes
                int iModeIx = 0;
                Win32Display.DEVMODE gdmMode = new Win32Display.DEVMODE();
                // EnumDisplaySettingsEx needs dmSize set to the size of the structure before the
                // first call. The same structure is then reused for every index.
                gdmMode.dmSize = (short)System.Runtime.InteropServices.Marshal.SizeOf(typeof(Win32Display.DEVMODE));
                // Stops at the first index for which the call returns false. Example: a display
                // with 40 modes is queried at indices 0 through 40, and the call for 40 fails.
                while (Win32Display.EnumDisplaySettingsEx(this.mDisplay.Name, iModeIx, ref gdmMode, 0))
                {
                    // Nothing to do, we're only interested in the side effect of the refresh process
                    iModeIx++;
                }

                // Reads mode 0 once more after the loop. Its result is ignored, and Execute
                // returns true whatever the enumeration did.
                Win32Display.EnumDisplaySettingsEx(this.mDisplay.Name, 0, ref gdmMode, 0);
                return true;
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Moves the mouse cursor to a point the driver gives relative to one display.
        /// </summary>
        [Serializable]
        private class CompletionTaskSetCursorPosition : ICompletionTask
        {
            /// <summary>
            /// Holds desktop coordinates. The display is not kept, so equality and Execute depend
            /// only on this point.
            /// </summary>
            Point mPosition;

            public CompletionTaskSetCursorPosition(IAttachedDisplay display, gcDrvCompletionTask task)
            {
                if (display == null) throw new ArgumentNullException("display");
                if (task == null) throw new ArgumentNullException("task");
                if (task.lTaskID != (uint)eEscDrvCompletionType.SetCursorPosition)
                    throw new ArgumentException("Task ID does not denote a \"Set Cursor Position\" task.", "task");

                // Converts display-relative coordinates to desktop coordinates by adding the left
                // and top of the display's area. Example: driver position 100, 50 on a display
                // whose area starts at 1280, 0 gives 1380, 50.
                this.mPosition = new Point(task.poTaskInfo.poCursorPos.ulXPos + display.Area.Left, task.poTaskInfo.poCursorPos.ulYPos + display.Area.Top);
            }

            public override bool Equals(object src)
            {
                if (null == src || !(src is CompletionTask.CompletionTaskSetCursorPosition))
                {
                    return false;
                }
                CompletionTask.CompletionTaskSetCursorPosition src2 = (CompletionTask.CompletionTaskSetCursorPosition)src;
                return this.mPosition.Equals(src2.mPosition);
            }
            public override int GetHashCode()
            {
                return mPosition.GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    return false;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return "";
                }
            }

            bool ICompletionTask.Execute()
            {
                // Returns whether the Win32 call succeeded.
                return Win32Windows.SetCursorPos(this.mPosition.X, this.mPosition.Y);
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Shows a FormCursorShapeReset window, closes it and waits until it has reported being
        /// closed.
        /// </summary>
        [Serializable]
        private class CompletionTaskResetCursorShape : ICompletionTask
        {
            private FormCursorShapeReset mResetCursorForm = null;
            /// <summary>
            /// Set only by FormCursorShapeReset_Closed. Execute polls it to know the form has
            /// closed.
            /// </summary>
            private bool mResetCursorDone = false;
            public CompletionTaskResetCursorShape()
            {
            }

            public override bool Equals(object src)
            {
                if ((null == src) || !(src is CompletionTask.CompletionTaskResetCursorShape))
                {
                    return false;
                }
                return true;
            }

            public override int GetHashCode()
            {
                return this.GetType().GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    return false;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return "";
                }
            }

            bool ICompletionTask.Execute()
            {
                try
                {
                    mResetCursorForm = new FormCursorShapeReset();
                    // The handler is attached before Close so the Closed event cannot be missed.
                    // The form is shown and repainted before it is closed.
                    mResetCursorForm.Closed += new EventHandler(FormCursorShapeReset_Closed);   
                    mResetCursorForm.Show();
                    mResetCursorForm.Refresh();
                    mResetCursorForm.Close();
                    // Polls every 100 ms on the calling thread. Only the Closed handler sets the
                    // flag, so the loop ends only after the form has raised Closed.
                    while (!mResetCursorDone)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                catch (Exception e)
                {
                    // Any exception while showing, closing or waiting is logged and becomes a
                    // false result.
                    Log.WriteException(e);
                    return false;
                }
                return true;
            }
            
            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }

            private void FormCursorShapeReset_Closed(object sender, EventArgs args)
            {
                // Removes itself: a new delegate for the same method and target removes the
                // subscription that Execute added.
                mResetCursorForm.Closed -= new EventHandler(this.FormCursorShapeReset_Closed);
                mResetCursorDone = true;
            }
        }

        /// <summary>
        /// Attaches every other display on the same adapter to the desktop, and sets the current
        /// mode again on those already attached.
        /// </summary>
        [Serializable]
        private class CompletionTaskAttachSiblingsDisplays : ICompletionTask
        {
            private IDisplay mDisplay; 
            
            public CompletionTaskAttachSiblingsDisplays(IDisplay display)
            {
                if (display == null) throw new ArgumentNullException("display");

                 this.mDisplay = display;
            }

            public override bool Equals(object src)
            {
                if ((null == src) || !(src is CompletionTask.CompletionTaskAttachSiblingsDisplays))
                {
                    return false;
                }
                CompletionTask.CompletionTaskAttachSiblingsDisplays src2 = (CompletionTask.CompletionTaskAttachSiblingsDisplays)src;
                return this.mDisplay.Equals(src2.mDisplay);
            }
            public override int GetHashCode()
            {
                return mDisplay.GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    return false;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return "";
                }
            }

            bool ICompletionTask.Execute()
            {
                // The adapter is read once, and both loops walk its Displays.
                IAdapter adapter = mDisplay.Adapter;
                // Attach all existing displays on the adapter that are not attached
                // Calling GetNearestModeChange here, just for safeness
                foreach (IDisplay display in adapter.Displays)
                {
                    // The task's own display is skipped in this pass. Every other display is
                    // either attached or has its current mode set again.
                    if (!display.Equals(this.mDisplay))
                    {
                        if (!display.AttachedToDesktop)
                        {
                            display.AttachToDesktop();
                        }
                        else
                        {
                            IAttachedDisplay attachedDisplay = AttachedDisplay.FromDisplay(display);
                            attachedDisplay.ChangeMode(new ModeChange(attachedDisplay.Mode));
                        }
                    }
                }

                // Returns false only when a display equal to the task's display is found detached.
                // Results for the other displays are not checked: if a sibling failed to attach
                // while this display is attached, the result is still true.
                foreach (IDisplay display in adapter.Displays)
                {
                    if (display.Equals(this.mDisplay) && !display.AttachedToDesktop)
                    {
                        return false;
                    }
                }

                return true;
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Attaches one display to the desktop, with a given mode and position if supplied. If the
        /// display is already attached, a mode is applied to it instead.
        /// </summary>
        [Serializable]
        private class CompletionTaskAttachDisplay : ICompletionTask
        {
            private IDisplay mDisplay;
            private ModeChange mModeChange = null;
            private Point mLocation;
            /// <summary>
            /// Tells a given location apart from the default Point, since a Point cannot be null.
            /// </summary>
            private bool mLocationSpecified = false;
           
            /// <summary>
            /// The constructors chain. This one adds a location to the display-and-mode
            /// constructor, which adds a mode to the display-only constructor, where the null check
            /// is done.
            /// </summary>
            public CompletionTaskAttachDisplay(IDisplay display, ModeChange modeChange,  Point location)
                : this(display, modeChange)
            {
                this.mLocation = location;
                this.mLocationSpecified = true;
            }

            public CompletionTaskAttachDisplay(IDisplay display, ModeChange modeChange)
                : this(display)
            {
                this.mModeChange = modeChange;
            }

            public CompletionTaskAttachDisplay(IDisplay display)
            {
                if (display == null) throw new ArgumentNullException("display");

                this.mDisplay = display;
            }

            public override bool Equals(object src)
            {
                CompletionTask.CompletionTaskAttachDisplay src2 = src as CompletionTask.CompletionTaskAttachDisplay;
                if (null == src2)
                {
                    return false;
                }
                // Display and mode must match first. The location flags must then match, and
                // locations are compared only when both specify one.
                bool equals = this.mDisplay.Equals(src2.mDisplay) && this.mModeChange.Equals(src2.mModeChange);
                if (equals)
                {
                    if (this.mLocationSpecified != src2.mLocationSpecified)
                    {
                        equals = false;
                    }
                    else if(this.mLocationSpecified)
                    {
                        equals = this.mLocation.Equals(src2.mLocation);
                    }

                }
                return equals;
            }
            public override int GetHashCode()
            {
                // XOR of the parts, adding the location only when it is specified, which matches
                // Equals ignoring locations that were not given.
                int hashCode = mDisplay.GetHashCode() ^
                    mModeChange.GetHashCode() ^
                    mLocationSpecified.GetHashCode(); 

                if (this.mLocationSpecified)
                {
                    hashCode ^= this.mLocation.GetHashCode();
                }
                return hashCode;
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    return false;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return "";
                }
            }

            bool ICompletionTask.Execute()
            {
                // A detached display is attached with as much as was supplied: mode and location,
                // mode only, or neither.
                if (!this.mDisplay.AttachedToDesktop)
                {
                    if (this.mModeChange != null)
                    {
                        if (this.mLocationSpecified)
                        {
                            this.mDisplay.AttachToDesktop(this.mModeChange, this.mLocation);
                        }
                        else
                        {
                            this.mDisplay.AttachToDesktop(this.mModeChange);
                        }
                    }
                    else
                    {
                        this.mDisplay.AttachToDesktop();
                    }
                }
                else // change the mode just to be safe
                {
                    // An attached display gets the requested mode, or its own current mode again
                    // when none was supplied.
                    IAttachedDisplay attachedDisplay = AttachedDisplay.FromDisplay(this.mDisplay);
                    if (this.mModeChange != null)
                    {
                        attachedDisplay.ChangeMode(this.mModeChange);
                    }
                    else
                    {
                        attachedDisplay.ChangeMode(new ModeChange(attachedDisplay.Mode));
                    }
                }

                // Success means the display is attached after the calls. The results of ChangeMode
                // are ignored.
                return this.mDisplay.AttachedToDesktop;
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the shell's icon cache. Execute returns true without checking the outcome.
        /// </summary>
        [Serializable]
        private class CompletionTaskResetShellIconCache : ICompletionTask
        {
            public CompletionTaskResetShellIconCache()
            {
            }

            public override bool Equals(object src)
            {
                if ((null == src) || !(src is CompletionTask.CompletionTaskResetShellIconCache))
                {
                    return false;
                }
                return true;
            }

            public override int GetHashCode()
            {
                return this.GetType().GetHashCode();
            }

            // ICompletionTask
            bool ICompletionTask.NeedsPrompting
            {
                get
                {
                    return false;
                }
            }

            string ICompletionTask.Description
            {
                get
                {
                    return "";
                }
            }

            bool ICompletionTask.Execute()
            {
                Win32Shell.RebuildShellIconCache();
                return true;
            }

            bool ICompletionTask.Reboots
            {
                get
                {
                    return false;
                }
            }
        }
    }
}
