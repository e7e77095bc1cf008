using System;

namespace Matrox.PowerDesk
{
	/// <summary>
	/// Values start at 1, so a zero value is not a named topic.
	/// </summary>
	public enum URLHelpTopic
	{
        MatroxWebSite = 1,
        CustomerSupportHome = 2,
        CustomerSupportForum = 3,
        DriverDownload = 4,
        FAQ = 5, 
        Registration = 6,
	}

    /// <summary>
    /// Values start at 0, unlike URLHelpTopic.
    /// </summary>
    public enum FileHelpTopic
    {
        PowerDeskGuide   = 0,
        HardwareGuide    = 1,
        ReadMe           = 2
    }

    public delegate void ApplierEventHandler();

    /// <summary> Main interface for all appliable classes. </summary>
    public interface IApplicable
    {   
        /// <summary>
        /// Applier for the global state of this object. It is kept apart from the scoped attribute
        /// appliers.
        /// </summary>
        IStateApplier StateApplier 
        { 
            get;
        }

        /// <summary>
        /// Appliers for settings with a narrower scope than the state applier.
        /// </summary>
        IAttributesApplier[] AttributesAppliers 
        { 
            get;
        }

        /// <summary>
        /// Called after applying, with one flag for the state applier and one for the attribute
        /// appliers.
        /// </summary>
        void OnCompletion(Object sender, bool stateApplier, bool attributesApplied);
    }

    /// <summary> Main interface for all applier classes. </summary>
    public interface IApplier
    {
        /// <summary> Tests if the internal state is different from the
        ///           global state. </summary>
        /// <remarks> It should not duplicate the content of other interface
        ///           fields being exposed. </remarks>
        bool IsDirty
        {
            get;
        }
    
        /// <summary> Tests if the internal state could be set using the
        ///           Apply method and gets a collection of ICompletionTask
        ///           that represents all pending follow-up tasks that are
        ///           to be done once Apply completes. </summary>
        /// <returns> <c>true</c> if internal state can be set. </returns>
        bool Test(out ICompletionTask[] tasks);

        /// <summary> Sets the internal state into the global state and gets
        ///           a collection of ICompletionTask that represents all
        ///           pending follow-up tasks that are to be done once Apply
        ///           completes. </summary>
        /// <returns> <c>true</c> if internal state was copied in the global state. </returns>
        bool Apply(out ICompletionTask[] tasks);

        /// <summary>
        /// Discards pending internal changes.
        /// </summary>
        void Reset();
    }

    /// <summary> Main interface for all command line parsers. </summary>
    public interface ICommandLine
    {
        /// <summary>
        /// Receives the raw argument array from the application's command line.
        /// </summary>
        void ParseCommandLine(string[] args);
    }

    /// <summary> Main interface for all completion tasks classes. </summary>
    public interface ICompletionTask
    {
        /// <summary> Tests whether this task requires prompting the
        ///           user before it can be executed. </summary>
        bool NeedsPrompting
        {
            get;
        }

        /// <summary> Description of the task being performed. </summary>
        string Description
        {
            get;
        }

        /// <summary> Method where the actual task gets executed. </summary>
        /// <returns> <c>true</c> if the task completed successfully. </returns>
        bool Execute();

        /// <summary> Tests whether this task requires the computer
        ///          to be rebooted before this task completes properly. </summary>
        bool Reboots
        {
            get;
        }
    }

    /// <summary> Main interface for all life-time plug-ins. </summary>
    /// <remarks> A life-time plug-in is expected to stay alive
    ///           while the user application is running. </remarks>
    public interface ILifetimePlugIn
    {
        /// <summary>
        /// Expected to be called before Start.
        /// </summary>
        bool Initialize();
        bool Start();
        void Stop();
    }

    /// <summary> Main interface for all start-up plug-ins. </summary>
    /// <remarks> A start-up plug-ins is expected to perform its
    ///           task and die within a few seconds. </remarks>
    public interface IStartupPlugIn
    {
        void Run();
    }

    /// <summary> Main interface for all state appliers. </summary>
    /// <remarks> State appliers take care of global states as
    ///           opposed to attribute appliers whose job is
    ///           to apply settings that are restricted in scope. </remarks>
    public interface IStateApplier : IApplier
    {
        /// <summary>
        /// The global state value that this applier manages.
        /// </summary>
        bool State
        {
            get;
        }
    }

    /// <summary> Main interface for all attributes appliers. </summary>
    /// <remarks> Attributes appliers apply settings that are restricted
    ///           in scope, as opposed to the global state appliers. </remarks>
    public interface IAttributesApplier : IApplier
    {
    }

    /// <summary>
    /// A value type, so assigning or passing a Mode copies its size, depth and frequency.
    /// </summary>
    [Serializable]
    public struct Mode
    {
        public System.Drawing.Size              Size;
        public int                              PixelDepth; 
        public int                              Frequency;
    }

    /// <summary>
    /// Produces the MarshalByRefObject singleton from caller-supplied arguments.
    /// </summary>
    public delegate MarshalByRefObject SingletonCreator(object[] args);
}
