// The mega card draft screens name the draft agent offer of the network layer without the
// namespace.
global using DraftAgentInfo = Net.DraftAgentInfo;
