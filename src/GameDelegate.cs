//--------------------------------------------
// Common
//--------------------------------------------
public delegate UnityEngine.Vector3 GetFrontDelegate();
