/*
 * Generic feature contract keyed by FeatureType and Handle, with settable Sources and
 * Destinations. GetIApplicable receives IAttributesUpdater objects, each exposing a single
 * UpdateAttributes call.
 */
using System;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	internal interface IAttributesUpdater
	{
		void UpdateAttributes();
	}

	internal interface IFeature : IApplicable
	{
		FeatureType Type { get; }

		int Handle { get; }

		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IOutput[] Sources { get; set; }

		IOutput[] Destinations { get; set; }

		IApplicable GetIApplicable(IAttributesUpdater[] updaters);
	}
}
