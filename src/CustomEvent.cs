/*
 * Each closed generic type keeps its own static list, and the two-parameter form CustomEvent<T, A>
 * holds Action<A> handlers, so CustomEvent<T> and CustomEvent<T, A> never see each other's
 * handlers. Fire calls the handlers registered when it starts, in registration order, and an
 * exception in one stops the rest.
 */
using System;
using System.Collections.Generic;

namespace Jalsaro
{
    /// <summary>
    /// Static event with one handler list per event class T.
    /// </summary>
    public class CustomEvent<T>
    {
        private static readonly List<Action> handlers = new List<Action>();

        public static void Register(Action handler)
        {
            // Duplicates are kept: a delegate added twice runs twice per Fire and needs two
            // Unregister calls, while removing one not in the list does nothing.
            handlers.Add(handler);
        }

        public static void Unregister(Action handler)
        {
            handlers.Remove(handler);
        }

        public static void Fire()
        {
            // A copy, since handlers may unregister while it runs.
            foreach (var handler in handlers.ToArray())
                handler();
        }
    }

    public class CustomEvent<T, A>
    {
        private static readonly List<Action<A>> handlers = new List<Action<A>>();

        public static void Register(Action<A> handler)
        {
            handlers.Add(handler);
        }

        public static void Unregister(Action<A> handler)
        {
            handlers.Remove(handler);
        }

        public static void Fire(A argument)
        {
            foreach (var handler in handlers.ToArray())
                handler(argument);
        }
    }
}
