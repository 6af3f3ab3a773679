// The mail box screen names its pages (InventoryGroupUI, MailGroupUI) by their common base as
// UnitBase: the UI base of every screen and widget.
global using UnitBase = UILib.UIBase;
