/*
 * An empty base type, so that ConfigData can hold the different config classes in one dictionary.
 */
namespace Garlania.Service.Patch {
	public abstract class ConfigJson {}
}
