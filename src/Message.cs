// A protocol reply's result (Net.Result), named Message by some screens.
global using Message = Net.Result;
