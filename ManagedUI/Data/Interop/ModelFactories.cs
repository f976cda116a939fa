namespace ManagedUI.Data.Interop
{
    /// <summary>
    /// Links a generated view model to the native counterpart of its data model, so that the
    /// counterpart's changes reach it. With the host stand-in that link is the model observer which the
    /// view model's base constructor attaches: nothing is left to do here.
    /// </summary>
    internal static unsafe class commonthreadingparameters_modelfactory
    {
        public static void _LinkModel(global::IObservableModelProxy* proxy, object viewModel) { }
    }

    internal static unsafe class connectionreference_modelfactory
    {
        public static void _LinkModel(global::IObservableModelProxy* proxy, object viewModel) { }
    }

    internal static unsafe class processeditor_modelfactory
    {
        public static void _LinkModel(global::IObservableModelProxy* proxy, object viewModel) { }
    }
}
