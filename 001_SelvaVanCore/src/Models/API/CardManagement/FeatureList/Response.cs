/*
 * Feature-availability result: Info holds a list pairing each FeatureType with an availability
 * flag and any messages for it.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.CardManagement.FeatureList
{
	public class FeatureListInfo
	{
		public FeatureType FeatureKey;
		public bool IsAvailable;
		public IList<BaseAPIResponse.MessageStruct> Messages;
	}

	public class Response : BaseAPIResponse<IList<FeatureListInfo>>
	{
		public IList<FeatureListInfo> FeatureList { get { return Info; } }
	}
}
