// Stand-in for TMPro.FastAction<A> (TextMesh Pro): a list of callbacks called in the order added.
using System;
using System.Collections.Generic;

namespace TMPro
{
    public class FastAction<A>
    {
        private readonly List<Action<A>> actions = new List<Action<A>>();

        public void Add(Action<A> rhs)
        {
            if (rhs != null && !actions.Contains(rhs)) actions.Add(rhs);
        }

        public void Remove(Action<A> rhs)
        {
            actions.Remove(rhs);
        }

        public void Call(A a)
        {
            foreach (Action<A> action in actions.ToArray()) action(a);
        }
    }
}
