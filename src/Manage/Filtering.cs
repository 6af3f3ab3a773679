/*
 * A generic predicate over T that returns a bool for each item.
 */
namespace Manage
{
	public delegate bool Filtering<T>(T t);
}
