/// <summary>
/// Two address kinds, IP address or domain name, valued zero and one.
/// </summary>
enum E_NETWORK_ADDRESS_TYPE
{
	eNAT_IPADDRESS,
	eNAT_DOMAIN,
}
