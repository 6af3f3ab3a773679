/// <summary>What a ball hit: the surface kinds of the stadium, each with its own bounce.</summary>
public enum MeshAttribute
{
	NN_Normal = 0,
	HR_HomerunChecker,
	IR_WireMesh,
	HD_Cement,
	HD_Stand,
	FS_Fence,
	WB_Web,
	MD_Mound,
	TG_Target,
	Max
}
