/*
 * Holds a URL together with image and view strings, all three set by the constructor.
 */
using UnityEngine;

public class ImageRequestDetails
{
	
	public string url;
	public string image;
	public string view;
	
	public ImageRequestDetails (string _url, string _image, string _view)
	{
			
		url = _url;
		image = _image;
		view = _view;
			
	}
		
		
}
