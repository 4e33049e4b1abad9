// Stand-in for XLabs.Ioc (not served): the resolver that 003's FormsActivity sets up once per process.
// Nothing resolves through it, so the container keeps no registrations.
using System;

namespace XLabs.Ioc
{
	public interface IResolver
	{
	}

	public class SimpleContainer
	{
		public SimpleContainer Register<T>(Func<IResolver, T> func) where T : class
		{
			return this;
		}

		public IResolver GetResolver()
		{
			return new ContainerResolver();
		}

		class ContainerResolver : IResolver
		{
		}
	}

	public static class Resolver
	{
		static IResolver current;

		public static bool IsSet
		{
			get { return current != null; }
		}

		public static void SetResolver(IResolver resolver)
		{
			if (current != null)
				throw new InvalidOperationException("Resolver can only be set once.");
			current = resolver;
		}
	}
}
