/// <summary>
/// Result byte of the item use answer: the item was used, or it was used and opened a slot.
/// </summary>
public enum RESULT_CODE : byte
{
	RESULT_CODE_ITEM_USE_OK = 0,
	RESULT_CODE_ITEM_USE_SLOT_UNLOCK,
}
