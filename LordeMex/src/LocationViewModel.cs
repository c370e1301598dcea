/*
 * Holds numeric sizes and rates, three flags, two directions and a Scores dictionary, built either
 * with defaults or by copying every property from another instance. Each copy shares the same
 * Scores dictionary object, so changes made through one instance show in the other.
 */
using  System.Collections.Generic;

internal class  LocationViewModel
{
    internal         decimal Amount { get; set; }
    internal          int     Width { get; set; }
    internal             int Height { get; set; }
    internal                                     Dictionary<string, int> Scores { get; set; }
    internal  decimal Total { get; set; }
    internal  decimal Rate { get; set; }
    internal        decimal Offset { get; set; }

    internal  decimal Scale { get; set; }
    internal             decimal Speed { get; set; }
    internal              decimal Limit { get; set; }

    internal bool IsActive { get; set; }
    internal bool IsVisible { get; set; }
    internal bool IsEnabled { get; set; }
    /// <summary>
    /// The default constructor never sets Facing or LastDirection, so they start as North, the
    /// enum's first member.
    /// </summary>
    internal   enum Hemisphere  {North,   East,  South,  West } internal Hemisphere Facing { get; set; }
    internal Hemisphere LastDirection { get; set; }


    internal  LocationViewModel()
    {
         this.Total = 0;
        Amount = 0 ;       Width  = NumericConstants.ltj(2);
        Height = NumericConstants.ltj(2);   Scores= new Dictionary<string, int>( );
         // The chained assignment sets all five to zero; IsActive, IsVisible and IsEnabled stay at
         // their default of false.
         Rate  = this.Offset = this.Scale = Speed   = this.Limit =  0;
    }

    internal LocationViewModel(LocationViewModel modelToCopy)
    {
        // A null modelToCopy throws here, at the first property read.
        this.Total = modelToCopy.Total;
        Amount = modelToCopy.Amount;
        this.Height = modelToCopy.Height; Scores = modelToCopy.Scores;
        this.Scale = modelToCopy.Scale; Speed = modelToCopy.Speed;
        this.Limit  = modelToCopy.Limit;

        Rate = modelToCopy.Rate;
        this.Offset = modelToCopy.Offset;
       Width= modelToCopy.Width;  IsVisible = modelToCopy.IsVisible;
        IsEnabled = modelToCopy.IsEnabled;  Facing  =  modelToCopy.Facing;
          LastDirection=  modelToCopy.LastDirection;
          IsActive  =modelToCopy.IsActive;
    }
}
