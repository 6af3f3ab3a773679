/// <summary>
/// Click callback receiving the byte slot number to exchange.
/// </summary>
public delegate void dgOnClickExchange(byte slotNo);
