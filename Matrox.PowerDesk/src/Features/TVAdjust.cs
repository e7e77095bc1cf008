using System;
using System.Collections;
using System.Drawing;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Features {
	public sealed class TVAdjustSingleton {
		private TVAdjustSingleton() {
		}

		public static ITVAdjust GetInstance(
			IPowerDeskCompatibleAdapter adapter,
			IOutput output) {

			if (adapter == null)
				throw new ArgumentNullException("adapter");

			if (output == null)
				throw new ArgumentNullException("output");
			
			// Get feature singleton instance

			string className = typeof(ITVAdjust).ToString() + adapter.ToString() + output.ToString();
			SingletonCreator	creator;
			object[]			args;

			creator = new SingletonCreator(
				CreateTvAdjust);

			// The arguments are wrapped in one more array, so the creator receives the inner array
			// with the adapter at index 0 and the output at index 1.
			args = new object[1]{new object[]{adapter, output}};

			return (ITVAdjust)Singleton.GetInstance(
				className, 
				creator, 
				args);
		}

		public static MarshalByRefObject CreateTvAdjust(object[] args) {
			IPowerDeskCompatibleAdapter	adapter	= (IPowerDeskCompatibleAdapter)args[0];
			IOutput						output	= (IOutput					)args[1];

			return (MarshalByRefObject)TVAdjust.FromOutput(
				adapter, 
				output);
		}
	}

/// <summary>
/// TV Adjust feature
/// </summary>
/// <remarks>Use this class to manage destination that support tv adjust.
/// 
/// </remarks>
public sealed class TVAdjust
{
	#region private constructor
	private TVAdjust(){}
	#endregion

    /// <summary>
    /// Is the feature supported
    /// </summary>
    /// <example>This example shows how to verify if the TVAdjust feature is supported
    /// by any of the adapter
    /// <code>
    /// 	private bool CanUseIndependentMode() {
    ///			return TVAdjust.IsSupported();
    ///		}
    /// </code>
    /// </example>
    /// <returns></returns>
    public static bool IsSupported()
    {
        return Feature.IsSupported(FeatureType.AdjustTv);
    }

    /// <summary>
    ///  Is the feature supported with the specified adapter
    /// </summary>
    /// <param name="adapter"> the specified adapter</param>
    /// <example>This example shows how to verify if the TVAdjust feature is supported
    /// by the specified adapter
    /// <code>
    /// 	private bool CanUseIndependentMode(IPowerDeskCompatibleAdapter adapter) {
    ///			return TVAdjust.IsSupported(adapter);
    ///		}
    /// </code>
    /// </example>
    /// <returns></returns>
    public static bool IsSupported(IPowerDeskCompatibleAdapter adapter)
    {
        return Feature.IsSupported(FeatureType.AdjustTv, adapter);
    }

    /// <summary> 
    /// Is the feature available
    /// </summary>
    /// <example>This example shows how to verify if the TVAdjust feature is available
    /// on any of the adapter
    /// <code>
    /// 	private bool CanUseTVAdjust()
    ///		{
    ///			return TVAdjust.IsAvailable();
    ///		}
    /// </code>
    /// </example>
    /// <returns></returns>
    public static bool IsAvailable()
    {
        return Feature.IsAvailable( FeatureType.AdjustTv );
    }

    /// <summary>
    /// Is the feature available with the  specified adapter
    /// </summary>
    /// <param name="adapter">the specified adapter</param>
    /// <example>This example shows how to verify if the TVAdjust feature is available
    /// with specific adapter
    /// <code>
	/// 	private bool CanUseTVAdjust(IPowerDeskCompatibleAdapter adapter)
	///		{
	///			return TVAdjust.IsAvailable(adapter);
	///		}
    /// </code>
    /// </example>
    /// <returns></returns>
    public static bool IsAvailable( IPowerDeskCompatibleAdapter adapter )
    {
        return Feature.IsAvailable( FeatureType.AdjustTv, adapter );
    }

    /// <summary>
    /// Get all device output combination supported for TVAdjust.
    /// </summary>
    /// <example>This example show how to get all output combination
    /// supported on the computer.
    /// <code>
    /// 	IOutput[] DestinationOutput	=  TVAdjust.GetAllSupportedOutputs();
    /// </code>
    /// </example>
    /// <returns>The output combinations if supported and available.<br>
    /// Returns null if not supported. Return Empty if supported but not available<br>
    /// </returns>
    public static IOutput[] GetAllSupportedOutputs()
    {
        ArrayList	dest = new ArrayList();

        foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
        {
            dest.AddRange(GetAllSupportedOutputs(adapter));
        }
        // Converting to IAttachedOutput[] requires every supported output to be an
        // IAttachedOutput; any other output makes ToArray throw.
        return (IAttachedOutput[])dest.ToArray(typeof(IAttachedOutput));
    }

    /// <summary>
    /// Get the supported destination output combination for TVAdjust
    /// </summary>
    /// <param name="adapter">The adapter</param>
    /// <example>This example shows how to obtain supported output combination
    /// with specified destiantion.
    /// <code>
	/// 	IPowerDeskCompatibleAdapter destAdapter = IPowerDeskCompatibleAdapter.FromAdapter(LVDS1.Adapter);
	/// 	IOutput[] TVAdjustOutput = TVAdjust.GetAllSupportedOutputs(destAdapter);
    /// </code>
    /// </example>
    /// <returns> The output combination if supported and available.<br>
    /// Return null if not supported.<br>
    /// Return Empty if not available. <br>
    /// Throw Exception if the destination is not exist.</returns>
    public static IOutput[] GetAllSupportedOutputs(IPowerDeskCompatibleAdapter adapter)
    {
        ArrayList	dest = new ArrayList();

        // Only single-output combinations are kept, so multi-output combinations never appear in
        // the result.
        foreach (IOutput[] outputs in Feature.GetAllSupportedSourceCombinations( FeatureType.AdjustTv, adapter ))
        {
            // Can only apply TV Adjust to 1 display for now.
            if (outputs.Length == 1 )
                dest.Add(outputs[0]);
        }
        return (IOutput[])dest.ToArray(typeof(IOutput)); 
    }

    /// <summary>
    /// Verify if the destination is a valid TVAdjust.
    /// </summary>
    /// <param name="adapter"> the current adapter</param>
    /// <param name="output">the specified destination</param>
    /// <example>This example shows how to check if the destination is a valid
    /// TVAdjust.
    /// <code>
	/// 	IOutput destOutput = IOutput.FromIndex(adapter, 2);
	/// 	IPowerDeskCompatibleAdapter = IPowerDeskCompatibleAdapter.FromAdapter(LVDS1.Adapter);
	/// 	if (TVADjust.IsAvalidDestination(destAdapter,destOuput) == false )
	///			return;
    /// </code>
    /// </example>
    /// <returns></returns>
    public static bool IsOutputValid(IPowerDeskCompatibleAdapter adapter, IOutput output)
    {
        // Valid means the output equals one of the single-output combinations reported for the
        // adapter.
        foreach(IOutput o in GetAllSupportedOutputs(adapter))
        {
            if (o.Equals(output))
                return true;
        }

        return false;
    }

    internal static ITVAdjust[] GetAllActiveInstances() {
        ArrayList	list = new ArrayList();

        foreach (IFeature feature in Feature.GetAllActiveInstances( FeatureType.AdjustTv )) {
            list.Add(new ITVAdjustImpl(feature));
        }

        return (ITVAdjust[])list.ToArray(typeof(ITVAdjust));
    }

    internal static ITVAdjust[] GetAllActiveInstances( IPowerDeskCompatibleAdapter adapter ) {
        ArrayList	list = new ArrayList();

        foreach (IFeature feature in Feature.GetAllActiveInstances( FeatureType.AdjustTv, adapter )) {
            list.Add(new ITVAdjustImpl(feature));
        }

        return (ITVAdjust[])list.ToArray(typeof(ITVAdjust));
    }

	internal static ITVAdjust FromOutput(
		IPowerDeskCompatibleAdapter adapter, 
		IOutput destination) {

		return new ITVAdjustImpl(
			adapter, 
			destination);
	}

    /// <summary>
    /// Wraps one TV adjust feature. Attribute changes are staged in mSetAttribs and marked dirty,
    /// and reach the driver only when the applier chain calls Apply.
    /// </summary>
    private class ITVAdjustImpl : MarshalByRefObject, ITVAdjust, IApplicable, IAttributesApplier, IApplier 
    {
        private IFeature					mFeature;
        private SetTVAdjustDestinationsAttributes	mSetAttribs;
        private bool						mDirty = false;
   
        public ITVAdjustImpl(IFeature feature)
        {
            if (feature == null)
                throw new ArgumentNullException("feature");

            if (feature.Type != FeatureType.AdjustTv)
                throw new ArgumentException("Not a TVAdjust feature");

            mFeature		= feature;
            // The staged attribute set is built once here; Reset rebuilds it to drop pending
            // changes.
            mSetAttribs		= new SetTVAdjustDestinationsAttributes(
                mFeature.Adapter.SafeDisplay.Name,
                (uint)feature.Handle,
                Feature.OutputCombination.FromOutputs(
                feature.Destinations));
        }

        public ITVAdjustImpl(	IPowerDeskCompatibleAdapter	adapter,
							 IOutput						output) {
            // The same output is passed as both source and destination, so Sources[0] and
            // Destinations refer to that one output.
            mFeature = Feature.FromOutputs(
                FeatureType.AdjustTv,
                adapter,
                new Matrox.PowerDesk.Devices.IOutput[1] {output},
                new Matrox.PowerDesk.Devices.IOutput[1] {output});

            mSetAttribs	= new SetTVAdjustDestinationsAttributes(
                mFeature.Adapter.SafeDisplay.Name,
                (uint)mFeature.Handle,
                Feature.OutputCombination.FromOutputs(
                    mFeature.Destinations));
        }

        #region ITVAdjust Members

        public bool Active
        {
            get { return mFeature.Active; }
            set	{mFeature.Active = value;}
        }

        public IPowerDeskCompatibleAdapter Adapter
        {
            get	{return mFeature.Adapter;}
        }

        public IOutput Output
        {
            get	{return mFeature.Sources[0];}
        }

        public TVAdjustAttribute[] Supported
        {
            get
            {
                ArrayList list = new ArrayList();
                FindFeatureDestinationSupportedAttributes supportedAttr =
                    new Matrox.PowerDesk.Escapes.FindFeatureDestinationSupportedAttributes(                        
                        mFeature.Adapter.SafeDisplay.Name,
                        (uint)mFeature.Handle, 
                        Feature.OutputCombination.FromOutputs(mFeature.Destinations));
                    // Bit 1 means bounding rectangle, bit 2 display rectangle, and bit 4 overscan;
                    // a mask of 6, for example, gives DisplayRect and Overscan.
                    if ((supportedAttr.SupportedAttributes & 1) == 1)
                    {
                        list.Add(TVAdjustAttribute.BoundingRect);
                    }
                    if ((supportedAttr.SupportedAttributes & 2) == 2)
                    {
                        list.Add(TVAdjustAttribute.DisplayRect);
                    }
                    if ((supportedAttr.SupportedAttributes & 4) == 4)
                    {
                        list.Add(TVAdjustAttribute.Overscan);
                    }
                    return (TVAdjustAttribute[])list.ToArray(typeof(TVAdjustAttribute));
            }
        }

        public TVAdjustAttribute[] Adjustable
        {
            get
            {
                ArrayList list = new ArrayList();
                FindFeatureDestinationsAdjustableAttributes adjustAttr = 
                    new Matrox.PowerDesk.Escapes.FindFeatureDestinationsAdjustableAttributes(
                        mFeature.Adapter.SafeDisplay.Name,
                        (uint)mFeature.Handle, 
                        Feature.OutputCombination.FromOutputs(mFeature.Destinations));
                    // Bit 1 is not checked here, so the bounding rectangle is never reported as
                    // adjustable.
                    if ((adjustAttr.AdjustableAttributes & 2) == 2)
                    {
                        list.Add(TVAdjustAttribute.DisplayRect);
                    }
                    if ((adjustAttr.AdjustableAttributes & 4) == 4)
                    {
                        list.Add(TVAdjustAttribute.Overscan);
                    }
                    return (TVAdjustAttribute[])list.ToArray(typeof(TVAdjustAttribute));
            }
        }

        public bool IsSupported(TVAdjustAttribute attrib)
        {
            // Each check runs a new driver query through Supported; nothing is cached.
            foreach (TVAdjustAttribute anAttrib in ThisITVAdjust.Supported)
            {
                if (anAttrib == attrib) return true;
            }
             return false;
        }

        public bool IsAdjustable(TVAdjustAttribute attrib)
        {
            foreach (TVAdjustAttribute anAttrib in ThisITVAdjust.Adjustable)
            {
                if (anAttrib == attrib) return true;
            }
            return false;
        }

        public bool OnTop
        {
            get
            {
                Matrox.PowerDesk.Escapes.GetFeatureDestinationStack dstStack = 
                    new GetFeatureDestinationStack(
                        mFeature.Adapter.SafeDisplay.Name,
                        mFeature.Sources[0].Index);
                // On top means this feature's handle is first in the output's feature stack.
                return (dstStack.Features.IndexOf((uint)mFeature.Handle) == 0);
            }
            set
            {
                // Only true can be set; a feature cannot be pushed down the stack through this
                // property.
                if (value == false)  throw new InvalidOperationException("Can't set thje OnTop property to false");
                Matrox.PowerDesk.Escapes.BringFeatureToTop bringTVAdjToTop =
                    new Matrox.PowerDesk.Escapes.BringFeatureToTop(
                        mFeature.Adapter.SafeDisplay.Name,
                        (uint)mFeature.Handle,
                        Feature.OutputCombination.FromOutputs(mFeature.Sources));
                // The driver reports which destinations moved to the top; anything other than all
                // the sources counts as failure.
                if (bringTVAdjToTop.DestinationsBroughtToTop != Feature.OutputCombination.FromOutputs(mFeature.Sources))
                    throw new ApplicationException("Bringing feature to the top of the feature stack failed.");
            }
        }
        /// <summary>
        /// Get the bounding rectangle.
        /// </summary>
			public Rectangle BoundingRect
			{
				get
				{
					if (ThisITVAdjust.IsSupported(TVAdjustAttribute.BoundingRect) == false)
						throw new InvalidOperationException("BoundingRect not supported");
                    // Reads the driver's current value, not the staged one, so a set that has not
                    // been applied is not visible here.
                    Matrox.PowerDesk.Escapes.GetTVAdjustDestinationAttributes bRectAttribs =
                        new GetTVAdjustDestinationAttributes(
                            mFeature.Adapter.SafeDisplay.Name,
                            (uint)mFeature.Handle,
                            mFeature.Sources[0].Index);
                    return bRectAttribs.BoundingRect;
				}
			}

			/// <summary>
			/// Get and set the display rectangle.
			/// </summary>
			public Rectangle DisplayRect
			{
				get
				{
					if (ThisITVAdjust.IsSupported(TVAdjustAttribute.DisplayRect) == false)
						throw new InvalidOperationException("DisplayRect not supported");
                    Matrox.PowerDesk.Escapes.GetTVAdjustDestinationAttributes rDisplayAttribs =
                        new GetTVAdjustDestinationAttributes(
                            mFeature.Adapter.SafeDisplay.Name,
                            (uint)mFeature.Handle,
                            mFeature.Sources[0].Index);
                    return rDisplayAttribs.DisplayRect;
				}

				set
				{
					if (ThisITVAdjust.IsAdjustable(TVAdjustAttribute.DisplayRect) == false)
						throw new InvalidOperationException("DisplayRect not adjustable");

					// Only staged here; the driver sees the change after IApplier.Apply runs.
					this.mSetAttribs.DisplayRect = value;
					this.mDirty = true;
				}
			}

			/// <summary>
			/// Get and set the Overscan
			/// </summary>
			public bool Overscan
			{
				get
				{
					if (ThisITVAdjust.IsSupported(TVAdjustAttribute.Overscan)==false)
						throw new InvalidOperationException("Overscan not supported");
                    Matrox.PowerDesk.Escapes.GetTVAdjustDestinationAttributes overscanAttribs =
                        new GetTVAdjustDestinationAttributes(
                            mFeature.Adapter.SafeDisplay.Name, (uint)mFeature.Handle, 
                            mFeature.Sources[0].Index);
                    return overscanAttribs.Overscan;
				}

				set
				{
					if (ThisITVAdjust.IsAdjustable(TVAdjustAttribute.Overscan)==false)
						throw new InvalidOperationException("Overscan not adjustable");

					this.mSetAttribs.Overscan = value;
					this.mDirty = true;
				}
			}

			public event FeatureChangeHandler TVAdjustChanged
			{
				add
				{
				    Feature.AttachFeatureChangeNotification(mFeature, value);
				}

				remove
				{
				    Feature.DetachFeatureChangeNotification(mFeature, value);
				}
			}
            public IStateApplier StateApplier 
            {
                get {return mFeature.GetIApplicable(new IAttributesUpdater[0]).StateApplier;}
            }

            public IAttributesApplier[] AttributesAppliers 
            {
                get 
                {
                    ArrayList list = new ArrayList();

                    // A fresh applicable is fetched on each access, with an empty updater list.
                    foreach (IAttributesApplier applier in mFeature.GetIApplicable(new IAttributesUpdater[0]).AttributesAppliers) {
                        list.Add(applier);
                    }

                    // Add our attribs applier last
                    list.Add(this);

                    return (IAttributesApplier[])list.ToArray(typeof(IAttributesApplier));
                }
            }

		#endregion

		#region IApplicable Members
			void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied) {
				FeatureChanges changed = FeatureChanges.None;

				if (stateApplied)
					changed |= FeatureChanges.State;

				if (attributesApplied)
					changed |= FeatureChanges.Attributes;

				Feature.OnFeatureChange(mFeature, sender, changed);
		}

	    #endregion

	    #region IApplier Members

			bool IApplier.IsDirty 
			{
				get { return mDirty; }
			}

			bool IApplier.Test(out ICompletionTask[] tasks) {
				bool result	= false;

				result	= this.mSetAttribs.Test();
				// Test leaves the dirty flag unchanged, so a later Apply still sends the staged
				// values.
				tasks	= CompletionTask.FromDriverData(
					mFeature.Adapter.SafeDisplay,
					(gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
	
				return result;
			}

			bool IApplier.Apply(out ICompletionTask[] tasks) {
				bool result	= false;

				result		= this.mSetAttribs.Apply();
				tasks		= CompletionTask.FromDriverData(
					mFeature.Adapter.SafeDisplay,
					(gcDrvCompletionTask[])mSetAttribs.CompletionTasks);

				// The dirty flag is cleared even when Apply returns false, so a failed apply is
				// not retried as dirty.
				mDirty		= false;

				return result;
			}

			void IApplier.Reset() 
			{
				mDirty			= false;
				// Rebuilding the attribute object discards every staged DisplayRect and Overscan
				// change.
				this.mSetAttribs	= new SetTVAdjustDestinationsAttributes(
								mFeature.Adapter.SafeDisplay.Name,
								(uint)mFeature.Handle,
								Feature.OutputCombination.FromOutputs(
								mFeature.Destinations));
			}

		#endregion

			private ITVAdjust ThisITVAdjust {
				get {
					return this;
				}
			}
		}
	}
}
