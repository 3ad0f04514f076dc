/// <summary>
/// Three string properties for one slide, each null until assigned.
/// </summary>
public class SliderImgModel {
	public SliderImgModel()
	{
		
	}
	public string slide_Isnew { get; set; }
	public string slide_id { get; set; }
	public string slide_img { get; set; }
}
