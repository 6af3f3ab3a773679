/// <summary>
/// Click callback receiving the Versus.eModeType of the clicked button.
/// </summary>
public delegate void dgOnClickButton(Versus.eModeType eMode);
