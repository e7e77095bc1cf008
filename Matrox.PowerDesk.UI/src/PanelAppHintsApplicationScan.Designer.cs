using SolleNix;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Matrox.PowerDesk.AppHints;
namespace Matrox.PowerDesk.UI
{
	internal class PanelAppHintsApplicationScan: UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		private System.Threading.AutoResetEvent mPauseEvent = new System.Threading.AutoResetEvent(false);
		private System.Threading.AutoResetEvent mResumeEvent = new System.Threading.AutoResetEvent(false);
		private System.Threading.AutoResetEvent mCancelEvent = new System.Threading.AutoResetEvent(false);
		public Matrox.PowerDesk.AppHints.AppHintsDB AppDB
		{
			set
			{
				this.mAppHintsDB = value;
			}
		}

		#region Methods

		public PanelAppHintsApplicationScan( )
		{
			this.InitializeComponent( );
			Matrox.PowerDesk.Settings.FileSettingsReader reader;
			FileInfo info = new FileInfo( Application.ExecutablePath );
			if( info.DirectoryName.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
			{
				reader = new Matrox.PowerDesk.Settings.FileSettingsReader( info.DirectoryName + "Presets.dat" );
			}
			else
			{
				reader = new Matrox.PowerDesk.Settings.FileSettingsReader( info.DirectoryName + Path.DirectorySeparatorChar + "Presets.dat" );
			}
			this.mPresetsDB = Matrox.PowerDesk.AppHints.AppHintsDB.FromReader( reader );
		}

		string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString( "PanelTitle.AppHints" );
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				if( this.mDefaultImage == null )
				{
					this.mDefaultImage = global::Matrox.PowerDesk.UI.Properties.Resources.AppHints;
				}

				return this.mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString( "PanelAppHints.Description.Default" );
			}
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible( )
		{
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible( )
		{
		}

		Matrox.PowerDesk.Devices.IDevice IPageDeviceSpecific.InitialDevice
		{
			get
			{
				return this.mAdapter;
			}
			set
			{
				Matrox.PowerDesk.Devices.IAdapter adapter = value as Matrox.PowerDesk.Devices.IAdapter;
				if( ! Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.IsCompatible( adapter ) )
				{
					throw new ArgumentException( "The type of the device is not compatible with the type intended", "InitialDevice" );
				}
				this.mAdapter = Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.FromAdapter( adapter );
			}
		}

		void IPageDeviceSpecific.Refresh( )
		{
		}

		bool IPageDeviceSpecific.Validate( out string details )
		{
			bool validated = true;
			bool deviceValidated = true;

			details = "";

			if( ! this.mAdapter.Valid )
			{
				deviceValidated = validated = false;
			}

			if( ! validated )
			{
				string text = StaticManagers.StringManager.GetString( "Message.Text.SpecificPageInvalidDetails" );
				details = String.Format( text, ( ( IPowerDeskPage ) this ).TitleText );
			}

			if( ! deviceValidated )
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString( "Message.Text.DeviceInvalid" );
			}

			return validated;
		}

		private void Scan( )
		{
			try
			{
				mTerminateScanThread = false;

				foreach( string drive in mDrivesToScan )
				{
					if( mTerminateScanThread )
					{
						break;
					}

					ScanFolder( drive );
				}
			}
			catch( Exception e )
			{
				this.Invoke( new PanelAppHintsApplicationScan.ScanErrorHandler( this.ScanErrorSafe ), new object[ ]
				{
					e.Message
				} );
			}

			if( ! mTerminateScanThread )
			{
				this.ScanSucceed( );
			}
		}

		private void ScanErrorSafe( string details )
		{
			string e1 = StaticManagers.StringManager.GetString( "PanelApplicationScan.ScanError.Msg" );
			string e2 = StaticManagers.StringManager.GetString( "PanelApplicationScan.ScanError.Caption" );
			MessageBoxEx.ShowOwnedWithDetails( this, e1, details, e2, MessageBoxExButtons.OK, MessageBoxIcon.Error );
		}

		private void ScanFolder( string folder )
		{
			try 
			{
				AutoResetEvent[] cancelOrPause = new AutoResetEvent[ 2 ] { mCancelEvent, mPauseEvent };
				int which = WaitHandle.WaitAny( cancelOrPause, TimeSpan.Zero, false );
				switch( which )
				{
					case 0: // mCancelEvent signalled
						mTerminateScanThread = true;
						break;
					case 1: // mPauseEvent signalled
						UpdateImageLinks( false );
						AutoResetEvent[] cancelOrResume = new AutoResetEvent[ 2 ] { mCancelEvent, mResumeEvent };
						int which2 = WaitHandle.WaitAny( cancelOrResume, -1, false );
						if( which2 == 0 ) // mCancelEvent signalled
						{
							mTerminateScanThread = true;
						}
						break;
				}

				if( mTerminateScanThread )
				{
					return;
				}

				UpdatePath( folder );
				UpdateImageLinks( true );

				DirectoryInfo dir = new DirectoryInfo( folder );

				foreach( FileInfo file in dir.GetFiles( "*.exe" ) )
				{
					foreach( string presetName in mPresetsDB.GetApplicationsName() )
					{
						if( string.Compare( mPresetsDB.GetApplication( presetName ).FileName, file.Name, true ) == 0 )
						{
							// File Name found (match)
							FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo( file.FullName );

							bool match = true;

							if( mPresetsDB.GetApplication( presetName ).ProductName.Trim() != "" )
							{
								if( mPresetsDB.GetApplication( presetName ).ProductName.Trim() != ( fileVersionInfo.ProductName == null ? "" : fileVersionInfo.ProductName ).Trim() )
								{
									match = false;
								}
							}

							if( mPresetsDB.GetApplication( presetName ).Version.Trim() != "" )
							{
								if( mPresetsDB.GetApplication( presetName ).Version.Trim().EndsWith( "*" ) )
								{
									string version = mPresetsDB.GetApplication( presetName ).Version.Trim().Trim( '*' );
									if( ! ( fileVersionInfo.FileVersion == null ? "" : fileVersionInfo.FileVersion ).Trim().StartsWith( version ) )
									{
										match = false;
									}
								}
								else if( mPresetsDB.GetApplication( presetName ).Version.Trim() != ( fileVersionInfo.FileVersion == null ? "" : fileVersionInfo.FileVersion ).Trim() )
								{
									match = false;
								}
							}

							if( match )
							{
								this.FoundApplication( file, presetName );
							}
						}
					}
				}

				foreach( DirectoryInfo dir2 in dir.GetDirectories() )
				{
					// A reparse point (a symbolic link) can lead back to a folder above it.
					if( ( dir2.Attributes & FileAttributes.ReparsePoint ) == 0 )
					{
						ScanFolder( dir2.FullName );
					}
				}
			}
			catch( Exception e )
			{
				Log.WriteException( e );
				Log.WriteLine( "Folder:" + folder + " failed to be scanned." );
			}
		}

		private void ScanSucceed( )
		{
			this.Invoke( new PanelAppHintsApplicationScan.ScanSucceedHandler( this.ScanSucceedSafe ) );
		}

		private void ScanSucceedSafe( )
		{
			this.PathTextBoxProgress.Text = StaticManagers.StringManager.GetString( "PanelApplicationScan.Scan.Done" );
			this.ImageLinkScan.Text = StaticManagers.StringManager.GetString( "PanelApplicationScan.Scan.Start" );
			this.ImageLinkOk.Enabled = true;
			this.mScanInProgress = false;
		}

		private void UpdateImageLinks( bool bScanInProgress )
		{
			this.Invoke( new PanelAppHintsApplicationScan.UpdateImageLinksHandler( this.UpdateImageLinksSafe ), new object[ ]
			{
				bScanInProgress
			} );
		}

		private void UpdateImageLinksSafe( bool bScanInProgress )
		{
			if( bScanInProgress )
			{
				this.ImageLinkScan.Text = StaticManagers.StringManager.GetString( "PanelApplicationScan.Scan.Pause" );
				this.ImageLinkOk.Enabled = false;
			}
			else
			{
				this.ImageLinkScan.Text = StaticManagers.StringManager.GetString( "PanelApplicationScan.Scan.Resume" );
				this.ImageLinkOk.Enabled = true;
			}
		}

		private void UpdatePath( string path )
		{
			this.Invoke( new PanelAppHintsApplicationScan.UpdatePathHandler( this.UpdateSafe ), new object[ ]
			{
				path
			} );
		}

		private void UpdateSafe( string path )
		{
			this.PathTextBoxProgress.Text = path;
		}

		private void FoundApplication( FileInfo file, string presetName )
		{
			this.Invoke( new PanelAppHintsApplicationScan.FoundApplicationHandler( this.FoundApplicationSafe ), new object[ ]
			{
				file,
				presetName
			} );
		}

		private void FoundApplicationSafe( FileInfo file, string presetName )
		{
			Matrox.PowerDesk.AppHints.ApplicationSettings s = mPresetsDB.GetApplication( presetName );

			Panel p = null;

			if( s.ApplicationType == Matrox.PowerDesk.AppHints.ApplicationType.Cad )
			{
				p = this.PanelApplications;
			}
			else
			{
				p = this.PanelGames;
			}

			bool createNew = true;

			foreach( Control o in p.Controls )
			{
				if( ( string )o.Tag == s.ApplicationName )
				{
					if( o.Controls[ 0 ].Text == "" )
					{
						createNew = false;
						o.Controls[ 0 ].Text = file.FullName;
						( ( ComboBox )( ( Panel )o.Controls[ 5 ] ).Controls[ 0 ] ).Items.Add( presetName );
						( ( ComboBox )( ( Panel )o.Controls[ 5 ] ).Controls[ 0 ] ).SelectedIndex = 0;
						( ( CheckBox )o.Controls[ 3 ] ).Checked = true;
						o.Controls[ 3 ].Enabled = true;
					}
					else if( o.Controls[ 0 ].Text == file.FullName )
					{
						createNew = false;
						if( ! ( ( ComboBox )( ( Panel )o.Controls[ 5 ] ).Controls[ 0 ] ).Items.Contains( presetName ) )
						{
							( ( ComboBox )( ( Panel )o.Controls[ 5 ] ).Controls[ 0 ] ).Items.Add( presetName );
							o.Controls[ 5 ].Controls[ 0 ].Enabled = true;
						}
					}
				}
			}

			if( createNew )
			{
				Panel pAppPanel = this.CreateAppPanel( s.ApplicationName );
				pAppPanel.Controls[ 1 ].Text = "";
				pAppPanel.Controls[ 6 ].Visible = false;

				pAppPanel.Controls[ 0 ].Text = file.FullName;
				( ( ComboBox )( ( Panel )pAppPanel.Controls[ 5 ] ).Controls[ 0 ] ).Items.Add( presetName );
				( ( ComboBox )( ( Panel )pAppPanel.Controls[ 5 ] ).Controls[ 0 ] ).SelectedIndex = 0;
				( ( CheckBox )pAppPanel.Controls[ 3 ] ).Checked = true;
				pAppPanel.Controls[ 3 ].Enabled = true;

				p.Controls.Add( pAppPanel );

				foreach( Control c in p.Controls )
				{
					if( ( string )c.Tag == s.ApplicationName )
					{
						int ptX = p.Controls.IndexOf( c ) - 1;
						// -1 means the end of the collection, which Mono's SetChildIndex only takes
						// as an explicit index.
						if( ptX < 0 )
						{
							ptX = p.Controls.Count - 1;
						}
						p.Controls.SetChildIndex( pAppPanel, ptX );
					}
				}
			}
		}

		private void ApplicationTypeChange( object sender, EventArgs e )
		{
			if( this.RadioButtonApplications.Checked )
			{
				this.PanelApplications.Visible = true;
				this.PanelGames.Visible = false;
			}
			else
			{
				this.PanelApplications.Visible = false;
				this.PanelGames.Visible = true;
			}
		}

		private void PanelAppHintsApplicationScan_VisibleChanged( object sender, EventArgs e )
		{
			if( this.Visible )
			{
				if( mPresetsDB == null )
				{
					string e1 = StaticManagers.StringManager.GetString( "Error.PresetsNotFound" );
					string e2 = StaticManagers.StringManager.GetString( "Error.Error" );
					MessageBoxEx.ShowOwned( this, e1, e2, MessageBoxExButtons.OK, MessageBoxIcon.Error );
					ImageLinkOk.Enabled = false;
					ImageLinkScan.Enabled = false;
				}
				else
				{
					FillPanel( );

					ImageLinkScan.Text = StaticManagers.StringManager.GetString( "PanelApplicationScan.Scan.Start" );

					mThreadDelegate = new ThreadStart( Scan );
					mScanThread = new Thread( mThreadDelegate );
					mScanThread.Name = "PanelAppHintsApplicationScan - Scan";
					mOverwriteAction = OverwriteAction.Ask;
					this.PathTextBoxProgress.Text = "";
					this.ImageLinkOk.Enabled = false;
				}
			}
		}

		private void PanelAppHintsApplicationScan_Load( object sender, EventArgs e )
		{
			FormControlPanel owner = ( FormControlPanel )this.TopLevelControl;
			this.mDescManager = owner.ControlDescriptionManager;

			string text1 = StaticManagers.StringManager.GetString( "PanelApplicationScan.Description.Scan" );
			string text2 = StaticManagers.StringManager.GetString( "PanelApplicationScan.Description.Ok" );
			string text3 = StaticManagers.StringManager.GetString( "PanelApplicationScan.Description.Cancel" );
			string text4 = StaticManagers.StringManager.GetString( "PanelApplicationScan.Description.Game" );
			string text5 = StaticManagers.StringManager.GetString( "PanelApplicationScan.Description.App" );
			string text6 = StaticManagers.StringManager.GetString( "PanelApplicationScan.Description.Progress" );
			this.mDescManager.AddControl( this.ImageLinkScan, text1 );
			this.mDescManager.AddControl( this.ImageLinkOk, text2 );
			this.mDescManager.AddControl( this.ImageLinkCancel, text3 );
			this.mDescManager.AddControl( this.RadioButtonGames, text4 );
			this.mDescManager.AddControl( this.RadioButtonApplications, text5 );
			this.mDescManager.AddControl( this.PathTextBoxProgress, text6 );
		}

		private void ImageLinkCancel_Click( object sender, EventArgs e )
		{
			mScanInProgress = false;
			mCancelEvent.Set();
			this.ClosePanel( );
		}

		private void ImageLinkOk_Click( object sender, EventArgs e )
		{
			this.mScanInProgress = false;
			this.mCancelEvent.Set( );
			foreach( Panel p in this.PanelApplications.Controls )
			{
				if( ( ( CheckBox )p.Controls[ 3 ] ).Checked )
				{
					this.AddPreset( ( string )p.Tag, p.Controls[ 0 ].Text, p.Controls[ 5 ].Controls[ 0 ].Text );
				}
			}

			foreach( Panel p in this.PanelGames.Controls )
			{
				if( ( ( CheckBox )p.Controls[ 3 ] ).Checked )
				{
					this.AddPreset( ( string )p.Tag, p.Controls[ 0 ].Text, p.Controls[ 5 ].Controls[ 0 ].Text );
				}
			}

			this.mAppHintsDB.Save( Matrox.PowerDesk.Settings.UserSettings.SettingsEditor );
			this.ClosePanel( );
		}

		private void ImageLinkScan_Click( object sender, EventArgs e )
		{
			if( this.mScanInProgress )
			{
				this.mScanInProgress = false;
				this.mPauseEvent.Set( );
			}
			else
			{
				this.mScanInProgress = true;
				if( this.mScanThread.ThreadState == System.Threading.ThreadState.Unstarted || this.mScanThread.ThreadState == System.Threading.ThreadState.Stopped )
				{
					this.mThreadDelegate = new ThreadStart( this.Scan );
					this.mScanThread = new Thread( this.mThreadDelegate );
					this.mScanThread.Name = "PanelAppHintsApplicationScan - Scan";

					FormDriveSelection f = new FormDriveSelection();
					DialogResult dr = f.ShowDialog( this.TopLevelControl );
					this.mScanInProgress = dr == DialogResult.OK;
					if( dr == DialogResult.OK )
					{
						mDrivesToScan = f.SelectedDrives;

						this.mCancelEvent.Reset();
						this.mScanThread.Start();
					}
					f.Dispose();
				}
				else
				{
					this.mResumeEvent.Set();
				}
			}
		}

		private void ClosePanel( )
		{
			FormControlPanel owner = ( FormControlPanel )this.TopLevelControl;
			owner.ShowPreviousSubPanel( );
		}

		private void FillPanel( )
		{
			ArrayList appNames = new ArrayList();
			ArrayList gameNames = new ArrayList();

			ApplicationSettings appS = null;
			foreach( string name in mPresetsDB.GetApplicationsName() )
			{
				appS = mPresetsDB.GetApplication( name );
				if( appS.ApplicationType == Matrox.PowerDesk.AppHints.ApplicationType.Cad )
				{
					if( !appNames.Contains( appS.ApplicationName ) )
					{
						appNames.Add( appS.ApplicationName );
					}
				}
				else
				{
					if( !gameNames.Contains( appS.ApplicationName ) )
					{
						gameNames.Add( appS.ApplicationName );
					}
				}
			}

			appNames.Sort( new AppNameComparer() );
			gameNames.Sort( new AppNameComparer() );

			this.PanelApplications.Controls.Clear();
			this.PanelGames.Controls.Clear();

			foreach( string name in appNames )
			{
				this.PanelApplications.Controls.Add( this.CreateAppPanel( name ) );
			}

			foreach( string name in gameNames )
			{
				this.PanelGames.Controls.Add( this.CreateAppPanel( name ) );
			}

			this.LabelAppName.Location = this.PanelApplications.Controls[ 0 ].Controls[ 1 ].Location;
			this.LabelPath.Location = this.PanelApplications.Controls[ 0 ].Controls[ 0 ].Location;
			this.LabelAssign.Width = Math.Max( this.LabelAssign.PreferredWidth, 48 );
			Point pt = this.PanelApplications.Controls[ 0 ].Controls[ 5 ].Location;
			pt.Offset( -this.LabelAssign.Width, 0 );
			this.LabelAssign.Location = pt;
			this.LabelPreset.Location = this.PanelApplications.Controls[ 0 ].Controls[ 5 ].Location;
		}

		Panel CreateAppPanel( string applicationName )
		{
			Panel ap = new Panel();

			ap.Dock = DockStyle.Top;
			ap.Height = mPanelHeight;
			ap.Tag = applicationName;

			Label aName = new Label();
			aName.Text = applicationName;
			aName.Width = mAppNameLabel;
			aName.TextAlign = ContentAlignment.MiddleLeft;
			aName.Dock = DockStyle.Left;

			PathTextBox aPath = new PathTextBox();
			aPath.Dock = DockStyle.Fill;

			Panel lSep = new Panel();
			lSep.Width = mSeparatorWith;
			lSep.Dock = DockStyle.Right;

			CheckBox aOK = new CheckBox();
			aOK.Text = "";
			aOK.Width = mCheckBoxWith;
			aOK.Dock = DockStyle.Right;
			aOK.Enabled = false;

			Panel rSep = new Panel();
			rSep.Width = mSeparatorWith;
			rSep.Dock = DockStyle.Right;

			Panel pPresets = new Panel();
			pPresets.Dock = DockStyle.Right;

			ComboBox cbPresets = new ComboBox();
			cbPresets.Enabled = false;
			cbPresets.DropDownStyle = ComboBoxStyle.DropDownList;
			cbPresets.DropDownWidth = 300;
			pPresets.Controls.Add( cbPresets );

			GroupBox tSep = new GroupBox();
			tSep.Height = mSeparatorLineHeight;
			tSep.Dock = DockStyle.Top;

			ap.Controls.Add( tSep );
			ap.Controls.Add( pPresets );
			ap.Controls.Add( rSep );
			ap.Controls.Add( aOK );
			ap.Controls.Add( aName );
			ap.Controls.Add( aPath );
			ap.Controls.Add( lSep );

			ap.Controls.SetChildIndex( aPath, mPathIndex );
			ap.Controls.SetChildIndex( aName, mLabelIndex );
			ap.Controls.SetChildIndex( lSep, mLeftSeparatorIndex );
			ap.Controls.SetChildIndex( aOK, mAssignIndex );
			ap.Controls.SetChildIndex( rSep, mRightSeparatorIndex );
			ap.Controls.SetChildIndex( pPresets, mPresetsIndex );
			ap.Controls.SetChildIndex( tSep, mTopSeparatorIndex );

			string appDesc = StaticManagers.StringManager.GetString( "PanelApplicationScan.Description.Application" );
			string lPresets = StaticManagers.StringManager.GetString( "PanelApplicationScan.Description.Preset" );
			string lAssign = StaticManagers.StringManager.GetString( "PanelApplicationScan.Description.Assign" );
			string lPath = StaticManagers.StringManager.GetString( "PanelApplicationScan.Description.Path" );

			this.mDescManager.AddControl( aName, appDesc );
			this.mDescManager.AddControl( cbPresets, lPresets );
			this.mDescManager.AddControl( aOK, lAssign );
			this.mDescManager.AddControl( aPath, lPath );

			cbPresets.Location = new Point( 0, ( pPresets.Height - cbPresets.Height ) / 2 );
			pPresets.Width = cbPresets.Width = mPresetsWith;

			return ap;
		}

		private void AddPreset( string appName, string pathName, string presetName )
		{
			// Erase old applications
			ArrayList appToRemove = new ArrayList();

			foreach( string name in mAppHintsDB.GetApplicationsName() )
			{
				if( mAppHintsDB.GetApplication( name ).PathName == pathName )
				{
					if( !appToRemove.Contains( name ) )
					{
						switch( mOverwriteAction )
						{
							case OverwriteAction.Ask:
								{
									string e1 = StaticManagers.StringManager.GetString( "PanelApplicationScan.AppExist.Msg" );
									string e2 = e1.Replace( "%s", pathName );
									string e3 = StaticManagers.StringManager.GetString( "PanelApplicationScan.AppExist.Caption" );
									DialogResultEx result = MessageBoxEx.ShowOwned( ( Form )this.TopLevelControl, e2, e3, MessageBoxExButtons.YesYesAllNoNoAll );
									if( result == DialogResultEx.Yes || result == DialogResultEx.YesAll )
									{
										appToRemove.Add( name );
										if( result == DialogResultEx.YesAll )
										{
											mOverwriteAction = OverwriteAction.OverwriteAll;
										}
									}
									else
									{
										if( result == DialogResultEx.NoAll )
										{
											mOverwriteAction = OverwriteAction.OverwriteNone;
										}
										return;
									}
								}
								break;
							case OverwriteAction.OverwriteAll:
								appToRemove.Add( name );
								break;
							case OverwriteAction.OverwriteNone:
								return;
						}
					}
				}
			}

			Escapes.DeleteAppHints deleteApp = new Escapes.DeleteAppHints( this.mAdapter.SafeDisplay.Name );

			foreach( string name in appToRemove )
			{
				deleteApp.Delete( mAppHintsDB.GetApplication( name ).PathName );
				mAppHintsDB.DeleteApplication( name );
			}

			// Add new application
			string applicationName = appName;

			int i = 0;
			while( mAppHintsDB.GetApplication( applicationName ) != null )
			{
				i++;
				applicationName = appName + " (" + i + ")";
			}

			ApplicationSettings appS = mAppHintsDB.AddApplication( applicationName );
			appS.PathName = pathName;
			appS.GigacolorMode = mPresetsDB.GetApplication( presetName ).GigacolorMode;
			appS.AntialiasingMode = mPresetsDB.GetApplication( presetName ).AntialiasingMode;
			appS.TextureFilteringMode = mPresetsDB.GetApplication( presetName ).TextureFilteringMode;
			appS.FlipMode = mPresetsDB.GetApplication( presetName ).FlipMode;
			appS.HUDMode = mPresetsDB.GetApplication( presetName ).HUDMode;
			appS.OGLOverlay = mPresetsDB.GetApplication( presetName ).OGLOverlay;
			appS.OGLVersion = mPresetsDB.GetApplication( presetName ).OGLVersion;
			appS.AltOGLManufacturerName = mPresetsDB.GetApplication( presetName ).AltOGLManufacturerName;
			appS.OGLIndependentBackBuffers = mPresetsDB.GetApplication( presetName ).OGLIndependentBackBuffers;
			appS.OGLStereo = mPresetsDB.GetApplication( presetName ).OGLStereo;
			appS.OGLStereoDepth = mPresetsDB.GetApplication( presetName ).OGLStereoDepth;
			appS.Enabled = true;

			Escapes.SetAppHints setApp = new Escapes.SetAppHints( this.mAdapter.SafeDisplay.Name );
			setApp.AppName = appS.PathName;
			setApp.GigacolorMode = ( int )appS.GigacolorMode;
			setApp.AntialiasingMode = ( int )appS.AntialiasingMode;
			setApp.TextureFilteringMode = ( int )appS.TextureFilteringMode;
			setApp.FlipMode = ( int )appS.FlipMode;
			setApp.HUDMode = ( int )appS.HUDMode;
			setApp.OGLOverlay = ( int )appS.OGLOverlay;
			setApp.OGLVersion = ( int )appS.OGLVersion;
			setApp.AltOGLManufacturerName = ( int )appS.AltOGLManufacturerName;
			setApp.OGLIndependentBackBuffers = ( int )appS.OGLIndependentBackBuffers;
			setApp.OGLStereo = ( int )appS.OGLStereo;
			setApp.OGLStereoDepth = ( int )appS.OGLStereoDepth;
			setApp.Apply();
		}

		private void PanelAppHintsApplicationScan_Resize( object sender, EventArgs e )
		{
			try
			{
				this.LabelAppName.Location = this.PanelApplications.Controls[ 0 ].Controls[ 1 ].Location;
				this.LabelPath.Location = this.PanelApplications.Controls[ 0 ].Controls[ 0 ].Location;
				this.LabelAssign.Width = Math.Max( this.LabelAssign.PreferredWidth, 48 );
				Point pt = this.PanelApplications.Controls[ 0 ].Controls[ 5 ].Location;
				pt.Offset( -this.LabelAssign.Width, 0 );
				this.LabelAssign.Location = pt;
				this.LabelPreset.Location = this.PanelApplications.Controls[ 0 ].Controls[ 5 ].Location;
			}
			catch
			{
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( this.components != null ) )
			{
				this.components.Dispose( );
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent( )
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( PanelAppHintsApplicationScan ) );
			this.PanelHeader = new Panel( );
			this.LabelSeparatorLeft = new Label( );
			this.LabelAssign = new Label( );
			this.LabelSeparatorRight = new Label( );
			this.LabelPreset = new Label( );
			this.LabelPath = new Label( );
			this.LabelAppName = new Label( );
			this.PanelApplications = new Panel( );
			this.RadioButtonGames = new RadioButton( );
			this.RadioButtonApplications = new RadioButton( );
			this.PanelGames = new Panel( );
			this.ImageLinkScan = new ImageLink( );
			this.ImageLinkOk = new ImageLink( );
			this.ImageLinkCancel = new ImageLink( );
			this.PathTextBoxProgress = new PathTextBox( );
			this.PanelHeader.SuspendLayout( );
			this.SuspendLayout( );
			// 
			// PanelHeader
			// 
			this.PanelHeader.AccessibleDescription = null;
			this.PanelHeader.AccessibleName = null;
			resources.ApplyResources( this.PanelHeader, "PanelHeader" );
			this.PanelHeader.BackgroundImage = null;
			this.PanelHeader.BorderStyle = BorderStyle.Fixed3D;
			this.PanelHeader.Controls.Add( this.LabelSeparatorLeft );
			this.PanelHeader.Controls.Add( this.LabelAssign );
			this.PanelHeader.Controls.Add( this.LabelSeparatorRight );
			this.PanelHeader.Controls.Add( this.LabelPreset );
			this.PanelHeader.Controls.Add( this.LabelPath );
			this.PanelHeader.Controls.Add( this.LabelAppName );
			this.PanelHeader.Name = "PanelHeader";
			// 
			// LabelSeparatorLeft
			// 
			this.LabelSeparatorLeft.AccessibleDescription = null;
			this.LabelSeparatorLeft.AccessibleName = null;
			resources.ApplyResources( this.LabelSeparatorLeft, "LabelSeparatorLeft" );
			this.LabelSeparatorLeft.Name = "LabelSeparatorLeft";
			// 
			// LabelAssign
			// 
			this.LabelAssign.AccessibleDescription = null;
			this.LabelAssign.AccessibleName = null;
			resources.ApplyResources( this.LabelAssign, "LabelAssign" );
			this.LabelAssign.Name = "LabelAssign";
			// 
			// LabelSeparatorRight
			// 
			this.LabelSeparatorRight.AccessibleDescription = null;
			this.LabelSeparatorRight.AccessibleName = null;
			resources.ApplyResources( this.LabelSeparatorRight, "LabelSeparatorRight" );
			this.LabelSeparatorRight.Name = "LabelSeparatorRight";
			// 
			// LabelPreset
			// 
			this.LabelPreset.AccessibleDescription = null;
			this.LabelPreset.AccessibleName = null;
			resources.ApplyResources( this.LabelPreset, "LabelPreset" );
			this.LabelPreset.Name = "LabelPreset";
			// 
			// LabelPath
			// 
			this.LabelPath.AccessibleDescription = null;
			this.LabelPath.AccessibleName = null;
			resources.ApplyResources( this.LabelPath, "LabelPath" );
			this.LabelPath.Name = "LabelPath";
			// 
			// LabelAppName
			// 
			this.LabelAppName.AccessibleDescription = null;
			this.LabelAppName.AccessibleName = null;
			resources.ApplyResources( this.LabelAppName, "LabelAppName" );
			this.LabelAppName.Name = "LabelAppName";
			// 
			// PanelApplications
			// 
			this.PanelApplications.AccessibleDescription = null;
			this.PanelApplications.AccessibleName = null;
			resources.ApplyResources( this.PanelApplications, "PanelApplications" );
			this.PanelApplications.BackgroundImage = null;
			this.PanelApplications.BorderStyle = BorderStyle.Fixed3D;
			this.PanelApplications.Name = "PanelApplications";
			// 
			// RadioButtonGames
			// 
			this.RadioButtonGames.AccessibleDescription = null;
			this.RadioButtonGames.AccessibleName = null;
			resources.ApplyResources( this.RadioButtonGames, "RadioButtonGames" );
			this.RadioButtonGames.BackgroundImage = null;
			this.RadioButtonGames.Name = "RadioButtonGames";
			this.RadioButtonGames.CheckedChanged += new EventHandler( this.ApplicationTypeChange );
			// 
			// RadioButtonApplications
			// 
			this.RadioButtonApplications.AccessibleDescription = null;
			this.RadioButtonApplications.AccessibleName = null;
			resources.ApplyResources( this.RadioButtonApplications, "RadioButtonApplications" );
			this.RadioButtonApplications.BackgroundImage = null;
			this.RadioButtonApplications.Checked = true;
			this.RadioButtonApplications.Name = "RadioButtonApplications";
			this.RadioButtonApplications.TabStop = true;
			this.RadioButtonApplications.CheckedChanged += new EventHandler( this.ApplicationTypeChange );
			// 
			// PanelGames
			// 
			this.PanelGames.AccessibleDescription = null;
			this.PanelGames.AccessibleName = null;
			resources.ApplyResources( this.PanelGames, "PanelGames" );
			this.PanelGames.BackgroundImage = null;
			this.PanelGames.BorderStyle = BorderStyle.Fixed3D;
			this.PanelGames.Name = "PanelGames";
			// 
			// ImageLinkScan
			// 
			this.ImageLinkScan.AccessibleDescription = null;
			this.ImageLinkScan.AccessibleName = null;
			this.ImageLinkScan.ActiveLinkColor = SystemColors.ControlText;
			resources.ApplyResources( this.ImageLinkScan, "ImageLinkScan" );
			this.ImageLinkScan.BackgroundImage = null;
			this.ImageLinkScan.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkScan.HoverLinkColor = SystemColors.ControlText;
			this.ImageLinkScan.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkScan.LinkColor = SystemColors.ControlText;
			this.ImageLinkScan.Name = "ImageLinkScan";
			this.ImageLinkScan.Click += new EventHandler( this.ImageLinkScan_Click );
			// 
			// ImageLinkOk
			// 
			this.ImageLinkOk.AccessibleDescription = null;
			this.ImageLinkOk.AccessibleName = null;
			this.ImageLinkOk.ActiveLinkColor = SystemColors.ControlText;
			resources.ApplyResources( this.ImageLinkOk, "ImageLinkOk" );
			this.ImageLinkOk.BackgroundImage = null;
			this.ImageLinkOk.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkOk.HoverLinkColor = SystemColors.ControlText;
			this.ImageLinkOk.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkOk.LinkColor = SystemColors.ControlText;
			this.ImageLinkOk.Name = "ImageLinkOk";
			this.ImageLinkOk.Click += new EventHandler( this.ImageLinkOk_Click );
			// 
			// ImageLinkCancel
			// 
			this.ImageLinkCancel.AccessibleDescription = null;
			this.ImageLinkCancel.AccessibleName = null;
			this.ImageLinkCancel.ActiveLinkColor = SystemColors.ControlText;
			resources.ApplyResources( this.ImageLinkCancel, "ImageLinkCancel" );
			this.ImageLinkCancel.BackgroundImage = null;
			this.ImageLinkCancel.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
			this.ImageLinkCancel.HoverLinkColor = SystemColors.ControlText;
			this.ImageLinkCancel.Image = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
			this.ImageLinkCancel.LinkColor = SystemColors.ControlText;
			this.ImageLinkCancel.Name = "ImageLinkCancel";
			this.ImageLinkCancel.Click += new EventHandler( this.ImageLinkCancel_Click );
			// 
			// PathTextBoxProgress
			// 
			this.PathTextBoxProgress.AccessibleDescription = null;
			this.PathTextBoxProgress.AccessibleName = null;
			resources.ApplyResources( this.PathTextBoxProgress, "PathTextBoxProgress" );
			this.PathTextBoxProgress.BackgroundImage = null;
			this.PathTextBoxProgress.Name = "PathTextBoxProgress";
			// 
			// PanelAppHintsApplicationScan
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources( this, "$this" );
			this.BackColor = Color.FromArgb( 160, 184, 248 );
			this.BackgroundImage = null;
			this.Controls.Add( this.PanelGames );
			this.Controls.Add( this.PanelHeader );
			this.Controls.Add( this.ImageLinkScan );
			this.Controls.Add( this.ImageLinkOk );
			this.Controls.Add( this.PanelApplications );
			this.Controls.Add( this.ImageLinkCancel );
			this.Controls.Add( this.RadioButtonApplications );
			this.Controls.Add( this.RadioButtonGames );
			this.Controls.Add( this.PathTextBoxProgress );
			this.Font = null;
			this.Name = "PanelAppHintsApplicationScan";
			this.VisibleChanged += new EventHandler( this.PanelAppHintsApplicationScan_VisibleChanged );
			this.Load += new EventHandler( this.PanelAppHintsApplicationScan_Load );
			this.Resize += new EventHandler( this.PanelAppHintsApplicationScan_Resize );
			this.PanelHeader.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		#region Fields

		private PanelAppHintsApplicationScan.OverwriteAction mOverwriteAction;
		private Image mDefaultImage;
		private Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter mAdapter;
		private ControlDescriptionManager mDescManager;
		private string[] mDrivesToScan;
		private Matrox.PowerDesk.AppHints.AppHintsDB mAppHintsDB;
		private Matrox.PowerDesk.AppHints.AppHintsDB mPresetsDB;
		private ThreadStart mThreadDelegate;
		private Thread mScanThread;
		private bool mScanInProgress;
		private bool mTerminateScanThread;

		private System.ComponentModel.Container components = null;
		private ImageLink ImageLinkScan;
		private ImageLink ImageLinkOk;
		private ImageLink ImageLinkCancel;
		private RadioButton RadioButtonGames;
		private RadioButton RadioButtonApplications;
		private Panel PanelHeader;
		private Label LabelPreset;
		private Label LabelAssign;
		private Label LabelPath;
		private Label LabelAppName;
		private Panel PanelApplications;
		private Panel PanelGames;
		private Label LabelSeparatorLeft;
		private Label LabelSeparatorRight;
		private PathTextBox PathTextBoxProgress;

		private const int mPathIndex = 0;
		private const int mLabelIndex = 1;
		private const int mLeftSeparatorIndex = 2;
		private const int mAssignIndex = 3;
		private const int mRightSeparatorIndex = 4;
		private const int mPresetsIndex = 5;
		private const int mTopSeparatorIndex = 6;
		private const int mPanelHeight = 35;
		private const int mAppNameLabel = 170;
		private const int mSeparatorWith = 16;
		private const int mCheckBoxWith = 16;
		private const int mSeparatorLineHeight = 2;
		private const int mPresetsWith = 115;
		#endregion

		private class AppNameComparer: IComparer
		{
			public int Compare( object a, object b )
			{
				return ( ( string )b ).CompareTo( ( string )a );
			}
		}

		private enum OverwriteAction
		{
			Ask,
			OverwriteAll,
			OverwriteNone
		}

		private delegate void ScanSucceedHandler( );

		private delegate void ScanErrorHandler( string details );

		private delegate void UpdateImageLinksHandler( bool bScanInProgress );

		private delegate void UpdatePathHandler( string path );

		private delegate void FoundApplicationHandler( FileInfo file, string presetName );
	}
}
