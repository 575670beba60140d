/*
 * Check-image result: Info lists images, each with an id, an image string, an ImageSide and a MIME
 * type.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.CheckImage
{
	public class Response : BaseAPIResponse<IList<CheckImageInfo>>
	{
		public IList<CheckImageInfo> CheckImages { get { return Info; } }
	}

	public class CheckImageInfo
	{
		public string Id;
		public string Image;
		public ImageSide ImageSide;
		public string MimeType;
	}
}
