/*
 * Main decides whether this process is the first one for the current user, using a named mutex
 * plus a check that a Unix socket for the user's IPC pipe answers. A later instance registers an
 * IPC client channel and passes its command line to the ICommandLine plug-ins while it holds the
 * mutex. The first instance opens an IPC server channel, then sets up singletons, settings and the
 * UI language. Only when a G4x0 or G550 adapter is present does it run the lifetime, startup and
 * command-line plug-ins, release the mutex and enter the message loop. Every failure is written to
 * a shared trace log and shown in an error box, and the lifetime plug-ins that started are stopped
 * on exit.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;

using Microsoft.Win32;

using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Win32Wrapper;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk
{
    public class EntryPoint
    {
        /// <summary>
        /// Created already owned by this process; the first instance keeps it until its plug-ins
        /// are running, and later instances wait on it before handling their command line.
        /// </summary>
        public static Mutex sPDHFMutex = null;

        /// <summary>
        /// Looks up the localized error texts and captions used by every message box below.
        /// </summary>
        internal static ResourceManager StringManager = new ResourceManager("Matrox.PowerDesk.Strings", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Windows Forms and the message loop need a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]
        public static void Main( string [] args )
        {
            // True only while this process is the first instance and still owns the mutex; the
            // final cleanup uses it to decide whether to release.
            bool Result = false;

            try
            {
                // Enable Visual Style
                Application.EnableVisualStyles();

                // Is there already a running Instance?
                sPDHFMutex =new Mutex( true, "PowerDesk.Exists", out Result );
                // The pipe name matches the server channel's portName set further down, so an
                // answer means a server for this same user is already running.
                Result = Result && !IsInstanceListening( "Matrox.PowerDesk.IPCPipe." + Environment.UserName );

                // Ensure log file
                String lLogFileName = UserDirectories.CurrentPowerDesk.FullName+"\\PDeskNet.Log";
                // The log file is created only when it is missing, so existing entries are kept.
                if ( !File.Exists( lLogFileName ) )
                {
                    Matrox.PowerDesk.Win32Wrapper.Win32Kernel.CreateAccessibleFile( lLogFileName );
                }

                // Set up log file
                Trace.Listeners.Clear();
                // Opening with ReadWrite sharing and Append lets every instance of the same user
                // write into one log at the same time.
                FileStream LogStream =new FileStream( lLogFileName,
                                                      FileMode.Append,
                                                      FileAccess.Write,
                                                      FileShare.ReadWrite );
                Trace.Listeners.Add( new TextWriterTraceListener( LogStream ) );
                // Each trace entry is written at once, so the log keeps entries even if the
                // process ends abruptly.
                Trace.AutoFlush = true;

                if ( Result == false )
                {
                    // Signal the server about the request //
                    try
                    {
                        // Where the named mutex is shared between processes, this blocks until the
                        // first instance releases it after starting its plug-ins, so the command
                        // line is handled once the server is ready.
                        sPDHFMutex.WaitOne();

                        // Create ipc channel //
                        IpcClientChannel Channel = new IpcClientChannel();

                        // Register ipc channel //
                        ChannelServices.RegisterChannel( Channel, false );

                        // The client channel is registered before the plug-ins run, so any
                        // remoting proxy they use can connect over IPC.
                        ProcessCommandLine( args );
                    }
                    catch ( Exception e )
                    {
                        Log.WriteException( e );
                        MessageBoxEx.ShowWithDetails( StringManager.GetString( "Message.Text.Error" ),
                                                      e.Message,
                                                      StringManager.GetString( "Message.Caption.Error" ),
                                                      MessageBoxExButtons.OK,
                                                      MessageBoxIcon.Error );
                    }
                    finally
                    {
                        // Releases the mutex for this instance on every path out of the
                        // command-line handling, including errors.
                        sPDHFMutex.ReleaseMutex();
                    }
                }
                else
                {
                    // Get IPC pipe name //
                    string IpcPipeName = "Matrox.PowerDesk.IPCPipe." + Environment.UserName;

                    // Create Ipc Channel //
                    IDictionary IpcProps = new Hashtable();
                    // Full filter level lets the binary formatter deserialize all types sent to
                    // this server, such as object references, not only the low set.
                    IpcProps["typeFilterLevel"] = "Full";
                    IServerChannelSinkProvider SinkProvider = new BinaryServerFormatterSinkProvider(IpcProps,null);
                    IDictionary ChannelProps = new Hashtable();
                    ChannelProps["name"] = "ipc";
                    // Named per user, so each user's session gets its own server pipe.
                    ChannelProps["portName"] = IpcPipeName;
                    // Limits the connections to the pipe to the account running this process.
                    ChannelProps["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
                    // Created outside the try so that the finally below can unregister it.
                    IpcServerChannel ipc = new IpcServerChannel( ChannelProps, SinkProvider );

                    try
                    {
                        // Event handler for unhandled exceptions
                        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler( OnUnhandledException );

                        // Register Ipc Channel //
                        ChannelServices.RegisterChannel( ipc, false );

                        // Register a client channel of its own name for the proxies to the singletons //
                        IDictionary ClientProps = new Hashtable();
                        ClientProps["name"] = "ipcclient";
                        // Channel names must be unique when registered, so this client channel
                        // needs a name that differs from the server channel named "ipc".
                        ChannelServices.RegisterChannel( new IpcClientChannel( ClientProps, null ), false );

                        SingletonThread.Initialize();

                        // Process pending library setup flush requests
                        UserSettings.ProcessSetupFlushRequest();
                        // Both pending flushes are processed before the language is read and
                        // before any plug-in sees the settings.
                        UserSharedSettings.ProcessSetupFlushRequest();

                        // Start == set the UI language
                        SetLanguage();

                        // Does the computer have a G450/G550 card, to prevent loading the functionalities if the machine is too old...
                        bool hasG450Card = false;
                        // The loop stops at the first G4x0 or G550 adapter. If none is found, no
                        // plug-ins run and no message loop starts, and Main goes on to its cleanup
                        // with the mutex still owned.
                        foreach ( IMatroxAdapter adapter in MatroxAdapter.All )
                        {
                            if ( adapter.AdapterFamily == AdapterFamily.G4x0 || adapter.AdapterFamily == AdapterFamily.G550 )
                            {
                                hasG450Card = true;
                                break;
                            }
                        }
                        
                        if ( hasG450Card )
                        {
                            /// three-phase initialize/start/run plug-in process
                            ILifetimePlugIn[] startPlugins = InitializeStartPlugins( PowerDeskPlugins.Plugins );
                            startPlugins                   = StartPlugins( startPlugins );

                            // The startup plug-ins are run before the message loop... just as before...
                            RunPlugIns( PowerDeskPlugins.Plugins );

                            // Process the command line again since extensibility is more available...
                            ProcessCommandLine( args );
                            
                            // Release the mutex so the other processes can proceed...
                            sPDHFMutex.ReleaseMutex();
                            // Cleared so that the final cleanup does not release a mutex this
                            // thread no longer owns, which would throw.
                            Result = false;

                            try
                            {
                                // Name the main thread
                                Thread.CurrentThread.Name = "Main Thread";

                                // Event handler for exceptions thrown by a thread
                                Application.ThreadException += new ThreadExceptionEventHandler( OnThreadException );

                                // Begin the main message loop
                                Application.Run();
                            }
                            catch ( Exception e )
                            {
                                Log.WriteException( e );
                                MessageBoxEx.ShowWithDetails( StringManager.GetString( "Message.Text.Error" ),
                                                              e.Message,
                                                              StringManager.GetString( "Message.Caption.Error" ),
                                                              MessageBoxExButtons.OK,
                                                              MessageBoxIcon.Error );
                            }
                            finally
                            {
                                //only stop the lifetime plug-ins, since all the other are already
                                //done when this is reached...
                                StopPlugins( startPlugins );
                            }
                        }
                    }
                    catch ( Exception e )
                    {
                        Log.WriteException( e );
                        MessageBoxEx.ShowWithDetails( StringManager.GetString( "Message.Text.Error" ),
                            e.Message,
                                                      StringManager.GetString( "Message.Caption.Error" ),
                                                      MessageBoxExButtons.OK,
                                                      MessageBoxIcon.Error );
                    }
                    finally
                    {
                        // Stop the remoting services
                        ChannelServices.UnregisterChannel( ipc );
                    }
                }

            }
            catch ( Exception e )
            {
                Log.WriteException( e );
                MessageBoxEx.ShowWithDetails( StringManager.GetString( "Message.Text.Error" ),
                    e.Message,
                                              StringManager.GetString( "Message.Caption.Error" ),
                                              MessageBoxExButtons.OK,
                                              MessageBoxIcon.Error );
            }
            finally
            {
                // Releases only while this process still owns the mutex; Close then frees the
                // handle in every case.
                if ( sPDHFMutex != null )
                {
                    if ( Result )
                        sPDHFMutex.ReleaseMutex();
                    sPDHFMutex.Close();
                }
            }
        }

        // Named mutexes are not shared between processes under Mono: a running instance is
        // also known by its IPC pipe answering.
        private static bool IsInstanceListening( string pipeName )
        {
            try
            {
                // Disposed by the using block whether or not the connect succeeds.
                using ( Socket Pipe = new Socket( AddressFamily.Unix, SocketType.Stream, ProtocolType.IP ) )
                {
                    // Looks for a socket file in the temp directory named like the IPC pipe. A
                    // successful connect means another instance listens there.
                    Pipe.Connect( new Mono.Unix.UnixEndPoint( Path.Combine( Path.GetTempPath(), pipeName ) ) );
                    return true;
                }
            }
            catch ( SocketException )
            {
                // A connect failure means no instance listens. Other exception types are not
                // caught here and reach Main's outer handler.
                return false;
            }
        }

        /// <summary>
        /// Handles exceptions from Windows Forms UI threads; the user decides whether the
        /// application exits.
        /// </summary>
        static void OnThreadException( object sender,
                                       ThreadExceptionEventArgs args )
        {
            Log.WriteException( args.Exception );
            // The Cancel default is overwritten by the dialog's result.
            DialogResultEx Result = DialogResultEx.Cancel;
            Result =  MessageBoxEx.ShowWithDetails( StringManager.GetString( "Message.Text.Error"),
                    args.Exception.Message,
                                                    StringManager.GetString( "Message.Caption.Error" ),
                                                    MessageBoxExButtons.OKDontAskAgain,
                                                    MessageBoxIcon.Error );
            // Only OK ends the message loop; any other result leaves the application running after
            // the error has been logged.
            if ( Result == DialogResultEx.OK )
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Handles exceptions that no catch block handled; after logging and showing the error it
        /// always calls Application.Exit.
        /// </summary>
        static void OnUnhandledException( object sender,
                                          UnhandledExceptionEventArgs args )
        {
            // The thrown object need not derive from Exception, so the cast can give null; that
            // case is handled in the else branch.
            Exception ActualException = args.ExceptionObject as Exception;
            if ( ActualException != null )
            {
                Log.WriteException( ActualException );
                MessageBoxEx.ShowWithDetails( StringManager.GetString("Message.Text.Error"),
                    ActualException.Message,
                                              StringManager.GetString("Message.Caption.Error"),
                                              MessageBoxExButtons.OK,
                                              MessageBoxIcon.Error );
            }
            else
            {
                // With no Exception to log, the object's type and ToString text are recorded
                // instead.
                string ErrorDesc="Non-CLS-Compliant exception: Type="+args.ExceptionObject.GetType()+", String="+args.ExceptionObject.ToString();
                Log.WriteLine(ErrorDesc);
                MessageBoxEx.Show( StringManager.GetString("Message.Text.Error"),
                                   StringManager.GetString("Message.Caption.Error"),
                                   MessageBoxExButtons.OK,
                                   MessageBoxIcon.Error );
            }
            Application.Exit();
        }

		/// <summary>
		/// Finds every type in the plug-in assemblies that implements ICommandLine, creates the
		/// instances, and calls ParseCommandLine on each in ascending CommandLineOrder, passing the
		/// same arguments to all of them.
		/// </summary>
		private static void ProcessCommandLine( string[] args )
		{
			// Get all plug-ins that implement ICommandLine //
			Type[] PlugInTypes = PluginFinder.GetTypesByInterface( PowerDeskPlugins.Plugins, typeof( ICommandLine ) );

			// Create instances of all plug-ins //
			Object [] PlugIns = PluginInstances.GetPlugins( PlugInTypes );

			// Sort by application order //
			ICommandLine[] SortedPlugins = SortPlugins( PlugIns );

			// Run plug-ins in sorted order //
			foreach ( ICommandLine PlugIn in SortedPlugins )
			{
				PlugIn.ParseCommandLine( args );
			}
		}

		/// <summary>
		/// Insertion sort by CommandLineOrderAttribute, with 0 when the attribute is missing. A
		/// plug-in goes in before the first sorted one whose order is greater or equal, so ties end
		/// up in reverse discovery order. With orders A=2, B=1, C=2 the list grows [A], then [B,A],
		/// then [B,C,A].
		/// </summary>
		private static ICommandLine[] SortPlugins( Object[] pluginInstances )  
		{
			ArrayList SortedPlugins = new ArrayList();

			// Go through all plug-ins //
			foreach ( ICommandLine PlugIn in pluginInstances )
			{
				// Find attribute for plug-in //
				Attribute[] Attributes = Attribute.GetCustomAttributes( PlugIn.GetType() );

				// Assume a default application order //
				float NewOrder = 0;
				// Reset for each sorted plug-in it is compared against, so a plug-in without the
				// attribute counts as order 0.
				float CurOrder = 0;

				// Scan for attribute value //
				int Index = 0;
				// If more than one order attribute is present, the last one found wins.
				foreach ( Attribute Att in Attributes )
				{
					if ( Att is CommandLineOrderAttribute )
					{
						NewOrder = ((CommandLineOrderAttribute)Att).Order;
					}
				}


				// Go through all plug-ins that have been sorted //
				foreach ( ICommandLine CurPlugIn in SortedPlugins )
				{
					// Find attribute for plug-in //
					Attributes = Attribute.GetCustomAttributes( CurPlugIn.GetType() );
					CurOrder = 0;

					// Scan for attribute value //
					foreach ( Attribute Att in Attributes )
					{
						if ( Att is CommandLineOrderAttribute )
						{
							CurOrder = ((CommandLineOrderAttribute)Att).Order;
						}
					}

					// Search until the appropriate insert position has been found //
					if ( NewOrder <= CurOrder )
						break;

					// Next sorted plug-in //
					Index++;
				}

				// Insert plug-in in sorted position //
				SortedPlugins.Insert( Index, PlugIn );
			}

			// Return the sorted plug-ins //
			return (ICommandLine[])SortedPlugins.ToArray( typeof( ICommandLine ) );
		}

        private static void RunPlugIns(Assembly [] plugins)
        {
            // Returns at once when there are no plug-in assemblies.
            if ( plugins.Length == 0 )
                return;        

            // Get all plug-ins that implement IStartupPlugIn //
            Type[] PlugInTypes = PluginFinder.GetTypesByInterface(plugins, 
                                       typeof(IStartupPlugIn));

            // Create instances of all plug-ins //
            Object[] PlugIns = PluginInstances.GetPlugins( PlugInTypes );

            // Each Run is guarded on its own, so a failing startup plug-in is logged and the rest
            // still run.
            foreach ( IStartupPlugIn PlugIn in PlugIns )
            {
                try
                {
                    PlugIn.Run();
                }
                catch ( Exception e )
                {
                    Log.WriteException( e );
                }
            }
        }

        /// <summary>
        /// First phase of the lifetime plug-ins: calls Initialize on each instance and keeps only
        /// those that return true. A plug-in that throws is logged and dropped.
        /// </summary>
        private static ILifetimePlugIn[] InitializeStartPlugins( Assembly[] plugins )
        {
            ArrayList successfullyStarted = new ArrayList();
            
            // With no assemblies, an empty typed array is returned, so the later phases simply do
            // nothing.
            if ( plugins.Length == 0 )            
                return (ILifetimePlugIn[])successfullyStarted.ToArray(typeof(ILifetimePlugIn));

            // Get all plug-ins that implement ILifetimePlugIn //
            Type[] PlugInTypes = PluginFinder.GetTypesByInterface( plugins, 
                typeof(ILifetimePlugIn));

            // Create instances of all plug-ins //
            Object[] PlugIns = PluginInstances.GetPlugins( PlugInTypes );

            foreach ( ILifetimePlugIn PlugIn in PlugIns )
            {
                try
                {
                    if ( PlugIn.Initialize() )
                        successfullyStarted.Add( PlugIn );
                }
                catch ( Exception e )
                {
                    Log.WriteException( e );
                }
            }
            
            return (ILifetimePlugIn[])successfullyStarted.ToArray(typeof(ILifetimePlugIn));
        }

        /// <summary>
        /// Second phase: calls Start on the initialized plug-ins in order and returns only those
        /// whose Start returned true. A plug-in that throws is logged and left out, so it is never
        /// stopped.
        /// </summary>
        private static ILifetimePlugIn[] StartPlugins( ILifetimePlugIn[] plugins )
        {
            ArrayList successfullyStarted = new ArrayList();

            foreach ( ILifetimePlugIn PlugIn in plugins )
            {
                try
                {
                    if ( PlugIn.Start() )
                        successfullyStarted.Add( PlugIn );
                }
                catch ( Exception e )
                {
                    Log.WriteException( e );
                }
            }

            return (ILifetimePlugIn[])successfullyStarted.ToArray(typeof(ILifetimePlugIn));
        }

        /// <summary>
        /// Calls Stop on each plug-in that started, logging any failure so that the remaining
        /// plug-ins are still stopped.
        /// </summary>
        private static void StopPlugins( ILifetimePlugIn[] plugins )
        {
            foreach ( ILifetimePlugIn PlugIn in plugins )
            {
                try
                {
                    PlugIn.Stop();
                }
                catch ( Exception e )
                {
                    Log.WriteException( e );
                }
            }
        }

		static private void SetLanguage()
		{
			// open key or create
			RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Matrox\\PowerDesk\\Version8\\CurrentSettings");
			if( regKey != null )
			{
				// The cast throws if the value exists but is not a string.
				string tempString=(string)regKey.GetValue("OverrideLanguage");

				//if we have a value, we want to set the UI culture
				if(tempString!=null)
				{
					// An unknown culture name throws here. The error goes to Main's server catch
					// block, which skips the adapter check, the plug-ins and the message loop.
					CultureInfo overrideUICulture=new CultureInfo(tempString);
					// Changes only the UI culture of the main thread, which controls the resource
					// lookups such as StringManager. Number and date formatting stay unchanged.
					Thread.CurrentThread.CurrentUICulture=overrideUICulture;
				}

				// flush data and release key
				regKey.Flush();
				regKey.Close();
			}
		}
    }
}
