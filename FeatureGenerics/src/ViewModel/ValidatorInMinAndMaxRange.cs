namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// Range a parameter starts with: the parameter taking it uses its bounds as its Min and Max.
    /// </summary>
    public class ValidatorInMinAndMaxRange<T> where T : System.IComparable, System.IEquatable<T>
    {
        public ValidatorInMinAndMaxRange(T min, T max)
        {
            Min = min;
            Max = max;
        }

        public T Min { get; }

        public T Max { get; }
    }
}
