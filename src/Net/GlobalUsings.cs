// The network layer's types live in namespace Net; code outside it names them without a using.
global using NetworkManager = Net.NetworkManager;
global using Packet = Net.Packet;
global using PacketRead = Net.PacketRead;
