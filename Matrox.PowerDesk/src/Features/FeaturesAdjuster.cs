#region Using Directives

using System;
using Matrox.PowerDesk.Devices;
#endregion

namespace Matrox.PowerDesk.Features {
   /// <summary>
   /// Creates <see cref="IFeaturesAdjuster"/> objects for a single output.
   /// </summary>
   internal sealed class FeaturesAdjuster {

      #region Constructor(s)
      private FeaturesAdjuster(){}
      /// <summary>
      /// Returns a new object interface that implements <see cref="IFeaturesAdjuster"/>.
      /// This object is not derived from SingletonObject.
      /// </summary>
      /// <param name="adapter">The adapter of the desired output.</param>
      /// <param name="output">The desired output.</param>
      /// <returns>An IFeaturesAdjuster object.</returns>
      internal static IFeaturesAdjuster FromOutput(IPowerDeskCompatibleAdapter adapter,IOutput output) {
         return new IFeaturesAdjusterImpl(adapter,output);
      }
      #endregion


      #region Nested Types
      /// <summary>
      /// Adjusts a single output: that output is passed as both the only source and the only
      /// destination of the underlying IFeaturesAdjust.
      /// </summary>
      private class IFeaturesAdjusterImpl : MarshalByRefObject,IFeaturesAdjuster,IApplicable{
         public IFeaturesAdjusterImpl(IPowerDeskCompatibleAdapter adapter,IOutput output){
            mFeaturesAdjust = FeaturesAdjust.FromOutputs(adapter,new IOutput[]{output},new IOutput[]{output});
         }

         bool IFeaturesAdjuster.Active {
            get {
               return mFeaturesAdjust.Active;
            }
            set {
               mFeaturesAdjust.Active = value;
            }
         }

         IPowerDeskCompatibleAdapter IFeaturesAdjuster.Adapter {
            get {
               return mFeaturesAdjust.Adapter;
            }
         }

         IOutput IFeaturesAdjuster.Output {
            get {
               // Index 0 is valid because the constructor always passes one-element source and
               // destination arrays.
               return mFeaturesAdjust.Sources[0];
            }
         }

         IFeaturesAdjustDestinationAttributes IFeaturesAdjuster.DestinationAttributes {
            get {
               return mFeaturesAdjust.GetDestinationAttributes(mFeaturesAdjust.Destinations[0]);
            }
         }

         event FeatureChangeHandler IFeaturesAdjuster.FeaturesAdjustChanged {
            add {
               mFeaturesAdjust.FeaturesAdjustChanged += value;
            }
            remove {
               mFeaturesAdjust.FeaturesAdjustChanged -= value;
            }
         }

         IStateApplier IApplicable.StateApplier {
            get {
               return mFeaturesAdjust.StateApplier;
            }
         }

         IAttributesApplier[] IApplicable.AttributesAppliers {
            get {
               return mFeaturesAdjust.AttributesAppliers;
            }
         }

         void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied) {
            mFeaturesAdjust.OnCompletion(sender, stateApplied, attributesApplied);
         }


         private IFeaturesAdjust mFeaturesAdjust;
      }

      #endregion
   }

   /// <summary>
   /// Hands out one shared adjuster per adapter and output pair, so all callers see the same Active
   /// state and events.
   /// </summary>
   public sealed class FeaturesAdjusterSingleton {

      private FeaturesAdjusterSingleton() { }
      /// <summary>
      /// Returns a shared <b>IFeaturesAdjuster</b> object. This object is a <see cref="SingletonObject"/>.
      /// </summary>
      /// <param name="adapter">The adapter of the desired output.</param>
      /// <param name="output">The desired output.</param>
      /// <returns>A shared IFeaturesAdjuster object or <b>null</b>.</returns>
      public static IFeaturesAdjuster GetInstance(IPowerDeskCompatibleAdapter adapter, IOutput output) {
         if(adapter == null) {
            throw new ArgumentNullException("adapter");
         }

         if(output == null) {
            throw new ArgumentNullException("output");
         }

         // generates unique id to identify the desired IFeaturesAdjuster object
         string lId = typeof(IFeaturesAdjuster).ToString() + adapter.ToString() + output.ToString();
         SingletonCreator lSingleton = new SingletonCreator(CreateFeaturesAdjust);
         // The args array is wrapped in another array. The inner array reaches
         // CreateFeaturesAdjust, which reads adapter at index 0 and output at index 1.
         return (IFeaturesAdjuster)Singleton.GetInstance(lId,lSingleton,new object[]{new object[]{adapter,output}});
      }
      /// <summary>
      /// Returns a new array of currently active Features Adjust for all adapters.
      /// </summary>
      public static IFeaturesAdjuster[] GetAllActiveInstances(){
         System.Collections.ArrayList lInstances = new System.Collections.ArrayList();
         foreach(IFeaturesAdjust featuresAdjust in FeaturesAdjust.GetAllActiveInstances()) {            
            // Active adjusters are re-fetched through GetInstance, so callers get the shared
            // objects, keyed by the first source.
            lInstances.Add(GetInstance(featuresAdjust.Adapter,featuresAdjust.Sources[0]));            
         }
         return (IFeaturesAdjuster[])lInstances.ToArray(typeof(IFeaturesAdjuster));
      }
      /// <summary>
      /// Returns a new array of currently active Features Adjust for an adapter.
      /// </summary>
      /// <param name="adapter">The adapter whose active Features Adjust are returned.</param>
      public static IFeaturesAdjuster[] GetAllActiveInstances(IPowerDeskCompatibleAdapter adapter) {
         System.Collections.ArrayList lInstances = new System.Collections.ArrayList();
         foreach(IFeaturesAdjust featuresAdjust in FeaturesAdjust.GetAllActiveInstances(adapter)) {            
            lInstances.Add(GetInstance(featuresAdjust.Adapter,featuresAdjust.Sources[0]));            
         }
         return (IFeaturesAdjuster[])lInstances.ToArray(typeof(IFeaturesAdjuster));
      }

      /// <summary>
      /// Factory used by Singleton. The args order must match the array built in GetInstance.
      /// </summary>
      public static MarshalByRefObject CreateFeaturesAdjust(object[] args) {
         return (MarshalByRefObject)FeaturesAdjuster.FromOutput((IPowerDeskCompatibleAdapter)args[0],(IOutput)args[1]);            
      }
   }
}
