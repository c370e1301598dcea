/// <summary>
/// Builds a System.Reflection.Emit.DynamicMethod through a DynamicBuilder and gets a delegate type
/// for it from the context, then returns either a delegate created straight from that method or an
/// object the context produces.
/// </summary>
internal sealed class DynamicDelegateFactory
{
    internal static EmitResult CreateDynamicMember(EmitContext context, EmitOptions options)
    {
        DynamicBuilder builder = new DynamicBuilder(context.dl);
        System.Reflection.Emit.DynamicMethod reflectionEmitDynamicMethod = builder.du(options);
        System.Type delegateType = context.dm(reflectionEmitDynamicMethod.Name, builder.ou, builder.ov);
        if (options.pg)
        {
            return new DelegateResult(reflectionEmitDynamicMethod.CreateDelegate(delegateType));
        }
        // Reached only when options.pg is false; the dynamic method's name is stored with the
        // created object.
        object created = context.dm(reflectionEmitDynamicMethod, delegateType);
        return new ObjectResult(reflectionEmitDynamicMethod.Name, created);
    }
}
