/*
 * Models one scene as a parameter made of two integer sub-parameters, working hours and dim level,
 * registered by key in a map. Validation, clipping, validity, equality and serialization all walk
 * that map. Working hours must also be a whole multiple of the step size fixed at construction.
 * Each constructor sets the sub-parameter fields first and then calls RegisterParameters, so the
 * map holds the same instances the properties return.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FeatureClo
{
    public class CLOScene : Parameter, IComparable
   {
      /// <summary>
      /// Takes each sub-parameter's maximum from the arguments and its minimum from configuration.
      /// The ranges in the field initializers are set here too.
      /// </summary>
      public CLOScene( int stepSize, int maxBurningHours, int maxDimLevel )
         : base( Strings.CloSceneReadableName, string.Empty )
      {
         _stepSize = stepSize;
         _workingHours.Min = ConfigurationValues.mx( 1 );
         _workingHours.Max = maxBurningHours;
         _dimLevel.Min = ConfigurationValues.mx( 1 );
         _dimLevel.Max = maxDimLevel;
         RegisterParameters();
      }

      /// <summary>
      /// Replaces the field-initialised sub-parameters with clones of the source's before
      /// registering them, so the map points at the new instances.
      /// </summary>
      public CLOScene( CLOScene scene, int stepSize ) : base( scene.Name, string.Empty )
      {
         _stepSize = stepSize;
         _workingHours = (Parameter<int>)scene.WorkingHours.Clone();
         _dimLevel = (Parameter<int>)scene.DimLevel.Clone();
         RegisterParameters();
      }

      public Parameter<int> WorkingHours
      {
         get
         {
            return _workingHours;
         }
      }

      public Parameter<int> DimLevel
      {
         get { return _dimLevel; }
      }

      public int StepSize
      {
         get { return _stepSize; }
      }

      /// <summary>
      /// ANDs every registered sub-parameter's IsValid onto a configured starting value.
      /// </summary>
      public override bool IsValid
      {
         get
         {
            bool result = ConfigurationValues.mx( 0 ) != 0;

            foreach( var parameter in _parameters.Values )
            {
               result &= parameter.IsValid;
            }

            return result;
         }
      }

      /// <summary>
      /// Lets the Equals overloads look up another scene's sub-parameters by key.
      /// </summary>
      internal Dictionary<string, Parameter> ParameterMap
      {
         get { return _parameters; }
      }

      #region Members
      /// <summary>
      /// Filled only by RegisterParameters. Keys are the two ParameterKeys2 constants.
      /// </summary>
      private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
      private readonly int _stepSize;

      /// <summary>
      /// Validator range is 1 to 33000, because 11 * 3000 = 33000.
      /// </summary>
      private readonly Parameter<int> _workingHours = new Parameter<int>(ParameterKeys2.WorkingHoursKey,
          new ValidatorInMinAndMaxRange<int>( 1, 11 * 3000 ),
          Strings.CloWorkingHoursReadableName, Strings.CloWorkingHoursDescription );

      private readonly Parameter<int> _dimLevel = new Parameter<int>(ParameterKeys2.DimLevelKey,
          new ValidatorInMinAndMaxRange<int>( 0, 100 ),
          Strings.CloDimLevelReadableName, Strings.CloDimLevelDescription );
      #endregion



      public override string ToString()
      {
         string result = string.Empty;
         // Writes one "Name:Value" line per sub-parameter with an invariant-culture value, e.g. a
         // value of 1500 is written as "1500".
         result += string.Format( WorkingHours.Name + ":" + WorkingHours.Value.ToString( CultureInfo.InvariantCulture ) + System.Environment.NewLine, new object[ 0 ] );
         result += string.Format( DimLevel.Name + ":" + DimLevel.Value.ToString( CultureInfo.InvariantCulture ) + System.Environment.NewLine, new object[ 0 ] );
         return result;
      }

      /// <summary>
      /// The cast throws InvalidCastException for a non-scene. The step size is readonly and is not
      /// copied.
      /// </summary>
      public override void Copy( Parameter other )
      {
         CLOScene cLOScene = (CLOScene)other;
         _workingHours.Copy( cLOScene.WorkingHours );
         _dimLevel.Copy( cLOScene.DimLevel );
      }

      /// <summary>
      /// Orders scenes by working hours only. Returns -1 when the other scene has more hours, and
      /// configured values for fewer or equal.
      /// </summary>
      public int CompareTo( object obj )
      {
         CLOScene cLOScene = (CLOScene)obj;

         if( cLOScene.WorkingHours.Value > _workingHours.Value )
         {
            return -1;
         }

         if( cLOScene.WorkingHours.Value < _workingHours.Value )
         {
            return ConfigurationValues.mx( 0 );
         }

         return ConfigurationValues.mx( 1 );
      }

      public override object Clone()
      {
         return new CLOScene( this, _stepSize );
      }

      /// <summary>
      /// A non-scene returns a configured result. Otherwise the sub-parameters are compared
      /// pairwise by key, and the step sizes are compared only when every pair matches.
      /// </summary>
      public override bool Equals( Parameter other )
      {
         CLOScene cLOScene = other as CLOScene;
         if( cLOScene == null )
         {
            return ConfigurationValues.mx( 1 ) != 0;
         }
         bool flag = ConfigurationValues.mx( 0 ) != 0;
         foreach( KeyValuePair<string, Parameter> keyValuePair in _parameters )
         {
            flag &= keyValuePair.Value.Equals( cLOScene.ParameterMap[ keyValuePair.Key ] );
         }

         if( flag )
         {
            return _stepSize.Equals( cLOScene._stepSize );
         }

         return ConfigurationValues.mx( 1 ) != 0;
      }

      /// <summary>
      /// Same pairwise sub-parameter comparison as above, but step size is not compared. The direct
      /// cast throws for a non-scene.
      /// </summary>
      public override bool Equals( object obj )
      {
         CLOScene cLOScene = (CLOScene)obj;
         bool flag = ConfigurationValues.mx( 0 ) != 0;
         foreach( KeyValuePair<string, Parameter> keyValuePair in _parameters )
         {
            flag &= keyValuePair.Value.Equals( cLOScene.ParameterMap[ keyValuePair.Key ] );
         }

         return flag;
      }

      public override int GetHashCode()
      {
         return ConfigurationValues.mx( 0 );
      }

      /// <summary>
      /// Clips each sub-parameter first, so the step rounding only sees in-range values.
      /// </summary>
      public override void Clip()
      {
         foreach( Parameter current in _parameters.Values )
         {
            current.Clip();
         }

         if( (int)_workingHours.Status == ConfigurationValues.mx( 0 ) )
         {
            // A value that is already a multiple of the step is left as it is. Otherwise it is
            // divided by the step times a configured factor, rounded, multiplied back by the step
            // and revalidated.
            if( _workingHours.Value % _stepSize != 0 )
            {
               int val = (int)Math.Round( _workingHours.Value / ( _stepSize * ConfigurationValues.sx( 0 ) ) );
               _workingHours.Value = val * _stepSize;
               _workingHours.Validate();
            }
         }

         _status = ViewModelUtility.GetCombinedStatus( _parameters.Values.ToList<Parameter>(), ref _message );
      }

      /// <summary>
      /// After each sub-parameter validates itself, a working-hours value that is not a step
      /// multiple is flagged. For example, with step 500 and value 1250, 1250 % 500 = 250, so the
      /// message ends in "500". A step of zero makes % throw DivideByZeroException.
      /// </summary>
      public override void Validate()
      {
         foreach( Parameter current in _parameters.Values )
         {
            current.Validate();
         }
         if( (int)_workingHours.Status == ConfigurationValues.mx( 0 ) )
         {
            if( WorkingHours.Value % _stepSize != 0 )
            {
               _workingHours.Status = (ParameterStatus)ConfigurationValues.mx( 2 );
               _workingHours.StatusMessage = string.Concat( Strings.ErrorStepSize, _stepSize );
            }
         }

         // Combined after the step check, so a step error shows up in the scene's status and
         // message.
         _status = ViewModelUtility.GetCombinedStatus( _parameters.Values.ToList<Parameter>(), ref _message );
      }

      /// <summary>
      /// Produces one item named by ReadableName, with one child per registered sub-parameter.
      /// </summary>
      public override SerializedFeatureItemData Serialize()
      {
         SerializedFeatureItemData serializedFeatureItemData = new SerializedFeatureItemData( ReadableName, string.Empty, string.Empty, null );
         foreach( Parameter current in _parameters.Values )
         {
            serializedFeatureItemData.ItemValues.Add( current.Serialize() );
         }

         return serializedFeatureItemData;
      }

      /// <summary>
      /// Dictionary.Add throws ArgumentException on a duplicate key, so this runs once per
      /// instance.
      /// </summary>
      private void RegisterParameters()
      {
         _parameters.Add( ParameterKeys2.WorkingHoursKey, _workingHours );
         _parameters.Add( ParameterKeys2.DimLevelKey, _dimLevel );
      }
   }
}
