// UIBase and UIManager live in UILib; most screens name them without the namespace.
global using UILib;
