using System;
using System.ComponentModel;
using OptimistCore;

namespace Optimist.Class.Project
{
    /// <summary>
    /// Een simpele Joboptimalisatie. Alleen het profiel en de in te 
    /// lichten stukken worden gedefinieerd. Verder worden er geen 
    /// toleranties meegegeven. 
    /// </summary>
    [Serializable]
    public class SimpleJob : IJob, IOptimizableJob
    {
        #region Constructor

        /// <summary>
        /// RestBars is assigned through the property, which moves the change handler to the new
        /// collection.
        /// </summary>
        public SimpleJob()
        {
            RestBars = new RestBarCollection();
            Optimized = new JobOptimization();
            ( (PartCollection)InputParts ).PropertyChanged += Pieces_Changed;
        }

        private void Profile_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // Once cleared, the optimised flag stays false. Only changes to settings, trade
            // lengths, cut width or unusable length clear it; other profile edits, for example a
            // name, keep the job optimised but still mark it dirty.
            _isOptimized = _isOptimized &&
                           ( e.PropertyName != "OptimizeSettings" &&
                             e.PropertyName != "Tradelengths" &&
                             e.PropertyName != "CutWidth" &&
                             e.PropertyName != "Unusable" );
            _isDirty = true;
            StateId++;
            // Changed carries null args; handlers must not rely on EventArgs.
            Changed?.Invoke( this, null );
        }

        /// <summary>
        /// Any change to leftover stock alters the input of the optimisation, so the result is no
        /// longer valid.
        /// </summary>
        private void Rest_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            _isOptimized = false;
            _isDirty = true;
            StateId++;
            Changed?.Invoke( this, null );
        }

        public int StateId { get; private set; }

        public bool IsOptimized
        {
            get { return _isOptimized; }
            // Only true is accepted; edits to pieces, stock or relevant profile settings are what
            // reset it to false.
            set
            {
                if ( !value )
                {
                    throw new ApplicationException( "Optimized can only be set to true." );
                }

                _isOptimized = value;
            }
        }

        /// <summary>
        /// Any change to the pieces invalidates the optimisation result and bumps StateId, as the
        /// other handlers do.
        /// </summary>
        private void Pieces_Changed( object sender, PropertyChangedEventArgs e )
        {
            _isOptimized = false;
            _isDirty = true;
            StateId++;
            Changed?.Invoke( this, null );
        }

        #endregion

        #region IJob Members

        /// <summary>
        /// Het profiel waarnaar gezaagd moet worden.
        /// </summary>
        public IProfile Profile
        {
            get { return _profile; }
            set
            {
                // The handler is moved from the old profile so edits on a replaced profile no
                // longer affect this job.
                if ( _profile != null )
                {
                    _profile.PropertyChanged -= Profile_PropertyChanged;
                }

                _profile = value;
                // A null value throws here, so a job's profile can be replaced but not cleared.
                _profile.PropertyChanged += Profile_PropertyChanged;
            }
        }

        public bool IsDirty
        {
            // Requires Profile to be set; a job without a profile throws here.
            get { return _isDirty || Profile.IsDirty; }
        }

        public IJobOptimization Optimized { get; set; }

        /// <summary>
        /// Reset het object naar schoon.
        /// </summary>
        public void ResetDirty()
        {
            _isDirty = false;
            Profile.ResetDirty();
        }

        /// <summary>
        /// Verzameling met de in te lichten stukken.
        /// </summary>
        public IPartCollection InputParts
        {
            get { return _parts; }
            set
            {
                // The casts require the value to be a PartCollection; another IPartCollection
                // throws InvalidCastException.
                if ( _parts != null )
                {
                    ( (PartCollection)_parts ).PropertyChanged -= Pieces_Changed;
                }

                _parts = value;
                ( (PartCollection)_parts ).PropertyChanged += Pieces_Changed;
            }
        }

        /// <summary>
        /// De verzameling met restlengtes.
        /// </summary>
        public IOptimizeTargetCollection RestBars
        {
            get { return _restStock; }
            set
            {
                if ( _restStock != null )
                {
                    ( (RestBarCollection)_restStock ).PropertyChanged -= Rest_PropertyChanged;
                }

                _restStock = value;
                ( (RestBarCollection)_restStock ).PropertyChanged += Rest_PropertyChanged;
            }
        }

        public IOptimizeTargetCollection LimitedStock { get; set; }

        #endregion

        #region Fields

        private bool _isOptimized;
        private bool _isDirty;
        private IProfile _profile;
        private IPartCollection _parts = new PartCollection();
        private IOptimizeTargetCollection _restStock = new RestBarCollection();

        #endregion

        #region Events

        /// <summary>
        /// Deze events worden onder andere gebruikt om de labels van de gui te laten
        /// updaten.
        /// </summary>
        public event EventHandler Changed;

        #endregion

        /// <summary>
        /// Benoem deze joblijst. Er wordt een korte aanduiding van het profiel en de kleur
        /// gegeven.
        /// </summary>
        public string ListName
        {
            get
            {
                string sName = "";
                if ( Profile != null )
                {
                    sName = Profile.ListName;
                    if ( !string.IsNullOrWhiteSpace( Profile.Color ) )
                    {
                        sName += " " + Profile.Color;
                    }
                }
                else
                {
                    sName = "...";
                }

                return sName;
            }
        }

        public override string ToString()
        {
            if ( Profile == null )
            {
                return "[No Bar]";
            }

            return Profile.ListName;
        }

        #region SpecialProperties

        /// <summary>
        /// Casting in both directions means the optimiser only works with part collections that
        /// also implement IOptimizableCollection.
        /// </summary>
        IOptimizableCollection IOptimizableJob.InputPieces
        {
            get { return (IOptimizableCollection)InputParts; }
            set { InputParts = (IPartCollection)value; }
        }

        IOptimizableProfile IOptimizableJob.Profile
        {
            get { return Profile; }
            set { Profile = (IProfile)value; }
        }

        #endregion

        /// <summary>
        /// Verwerkt het ingelichte resultaat van een optimalisatie.
        /// </summary>
        public void AddOptimizedSolution( ISolution sol )
        {
            Optimized.AddSolution( sol );
        }

        /// <summary>
        /// Verwijdert de resultaten van een optimalisatie.
        /// </summary>
        public void ClearOptimization()
        {
            Optimized.Clear();
        }

        /// <summary>
        /// Geef het log van het optimalisatieproces door.
        /// </summary>
        public void SetLog( string log )
        {
            Optimized.Log = log;
        }

        #region Implementation of IOptimizableJob

        /// <summary>
        /// Voorkeuren en toleranties voor het optimalisatieproces. Deze zitten opgeslagen bij
        /// het profiel.
        /// </summary>
        IOptimizeSettings IOptimizableJob.Settings
        {
            // Settings live on the profile, so changing them goes through Profile_PropertyChanged
            // and clears the optimised flag.
            get { return Profile.OptimizeSettings; }
        }

        #endregion
    }
}
