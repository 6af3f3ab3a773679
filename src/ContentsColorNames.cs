// The other names the screens give to the ContentsColorTBL row IDs of ContentsColor.
global using ContentsColorEnum = ContentsColor;
global using UIContentsColor = ContentsColor;
global using ContentsColorID = ContentsColor;
global using ContentsColorKind = ContentsColor;
global using ContentsColorType = ContentsColor;
global using EContentsColor = ContentsColor;
