/*
 * Holds the MaxView hook settings and moves them to and from stored key values through the base
 * feature's GetKeyValue and SetKeyValue. Update reads each setting in its own try block, so a bad
 * value is logged and replaced by its default without affecting the others, then calls the base
 * Update. SaveToRegistry writes every setting as an int, booleans as 1 or 0, then calls the base
 * save. The field initialisers match Update's fallbacks, so the settings look the same before any
 * load.
 */
using System;
using Microsoft.Win32;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Win32;
using Matrox.PowerDesk;

namespace Matrox.PowerDesk.Hooks
{
	public class MaxView : BasicHookFeature
	{
		/// <summary>
		/// The policy is stored as its int value, so these numbers must stay stable for saved
		/// settings to read back.
		/// </summary>
		public enum MaxViewPolicy: int
		{
			InDisplay	= 0,
			InOutput		= 1,
			InParentOutput	= 2
		}
		public const	string MaxViewString = "MaxView";
		protected const	string ProcessControlString = "ProcessControl";
		protected const	string ProcessShiftString = "ProcessShift";

		public MaxView(HookMgr hookManager)
		: base(hookManager, MaxViewString)
		{
		}

		public MaxViewPolicy Policy
		{
			get
			{
				return mPolicy;
			}
			set
			{
				mPolicy = value;
			}
		}

		public int Display
		{
			get
			{
				return mDisplay;
			}
			set
			{
				mDisplay = value;
			}
		}

		public int Output
		{
			get
			{
				return mOutput;
			}
			set
			{
				mOutput = value;
			}
		}
		
		public bool ProcessShift
		{
			get
			{
				return mProcessShift;
			}
			set
			{
				mProcessShift = value;
			}
		}
		public bool ProcessControl
		{
			get
			{
				return mProcessControl;
			}
			set
			{
				mProcessControl = value;
			}
		}

		public override void Update()
		{
			try
			{
				// Any nonzero stored value means true, and when no value is stored the default of
				// 0 gives false.
				mProcessControl = ((int)GetKeyValue(ProcessControlString, (object)0) == 0) ? false: true;
			}
			catch (Exception excp)
			{
				Log.WriteException(excp);
				mProcessControl = false;
			}

			try
			{
				// The default of 1 means shift processing is on unless a zero is stored.
				mProcessShift = ((int)GetKeyValue(ProcessShiftString, (object)1) == 0) ? false: true;
			}
			catch (Exception excp)
			{
				Log.WriteException(excp);
				mProcessShift = true;
			}

			try
			{
				mDisplay = (int)GetKeyValue(DisplayString, 1);
			}
			catch (Exception excp)
			{
				Log.WriteException(excp);
				mDisplay = 1;
			}

			try
			{
				mOutput = (int)GetKeyValue(OutputString, 0);
			}
			catch (Exception excp)
			{
				Log.WriteException(excp);
				mOutput = 0;
			}

			try
			{
				// The stored int is cast straight to the enum, with InParentOutput as both the
				// missing-value default and the fallback on error.
				mPolicy = (MaxViewPolicy)GetKeyValue(PolicyString, (int)MaxViewPolicy.InParentOutput);
			}
			catch (Exception excp)
			{
				Log.WriteException(excp);
				mPolicy = MaxViewPolicy.InParentOutput;
			}
			// The base update runs only after all local settings are loaded.
			base.Update();
		}
		public override void SaveToRegistry()
		{
			// Booleans are written as 1 or 0 so that Update's zero test reads them back unchanged.
			int shift = (mProcessShift) ? 1: 0;
			int control = (mProcessControl) ? 1: 0;
			SetKeyValue(OutputString, mOutput);
			SetKeyValue(DisplayString, mDisplay);
			SetKeyValue(PolicyString, (int)mPolicy);
			SetKeyValue(ProcessShiftString, shift);
			SetKeyValue(ProcessControlString, control);
			base.SaveToRegistry();
		}
		private MaxViewPolicy mPolicy = MaxViewPolicy.InParentOutput;
		private int mDisplay = 1;
		private int mOutput = 0;
		private bool mProcessShift = true;
		/// <summary>
		/// This field starts false, the same as Update's default for ProcessControl.
		/// </summary>
		private bool mProcessControl;
	}
}
