/// <summary>
/// Extension that treats a Result as success only when its integer value equals
/// ConstantProvider.yj(3).
/// </summary>
internal static class BoolConverter {

    // ========================================================================================

    internal static bool IsSuccess(this ZigbeeCommunicationModule.Result result) => (int)result == ConstantProvider.yj(3);
}
