/// <summary>
/// Pairs a ValueKind tag with an untyped payload object.
/// </summary>
internal struct FieldValue
{
    public ValueKind Kind;

    public object Payload;
}
