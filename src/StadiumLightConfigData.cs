/// <summary>The lights of a stadium for the day, sunset and night innings.</summary>
public class StadiumLightConfigData
{
	public StadiumLightData dayData;
	public StadiumLightData sunsetData;
	public StadiumLightData nightData;
}
