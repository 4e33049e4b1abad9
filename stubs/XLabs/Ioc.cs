// Stand-in for XLabs.Ioc (not served): the resolver that 003's FormsActivity sets up once per process.
using System;
using System.Collections.Generic;

namespace XLabs.Ioc
{
	public interface IResolver
	{
		T Resolve<T>() where T : class;
	}

	public class SimpleContainer
	{
		readonly Dictionary<Type, Func<IResolver, object>> factories = new Dictionary<Type, Func<IResolver, object>>();

		public SimpleContainer Register<T>(Func<IResolver, T> func) where T : class
		{
			factories[typeof(T)] = r => func(r);
			return this;
		}

		public IResolver GetResolver()
		{
			return new ContainerResolver(factories);
		}

		class ContainerResolver : IResolver
		{
			readonly Dictionary<Type, Func<IResolver, object>> factories;

			public ContainerResolver(Dictionary<Type, Func<IResolver, object>> factories)
			{
				this.factories = factories;
			}

			public T Resolve<T>() where T : class
			{
				Func<IResolver, object> func;
				return factories.TryGetValue(typeof(T), out func) ? (T)func(this) : null;
			}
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
