/*
 * Gets a DynamicMethod from an EmitContext built on the lookup, then returns a binding wrapping
 * either a delegate created from it or a value the lookup derives from it.
 */
using System;
using System.Reflection.Emit;

internal sealed class BindingResolver
{
    internal static BindingResult ResolveBinding(MemberLookup lookup, LookupOptions options)
    {
        EmitContext context = new EmitContext(lookup.ea);
        DynamicMethod method = context.ei(options);
        // Both branches below use this delegate type.
        Type delegateType = lookup.eb(method.Name, context.pi, context.pj);

        if (options.pu)
        {
            return new DelegateBinding(method.CreateDelegate(delegateType));
        }

        object value = lookup.eb(method, delegateType);
        return new ValueBinding(method.Name, value);
    }
}
