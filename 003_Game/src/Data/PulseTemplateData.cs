using System.Collections.Generic;
using System.Reflection;
using TELNERIO.Common.PulseDef;

namespace Data
{
    /// <summary>
    /// The pulses (meridians) and their acupoints, read as acupoint rows and grouped by PulseID.
    /// In each pulse, acupoint 0 is the row of the pulse itself and acupoint 255
    /// (PulseFlag.FULL_ACUPOINTS) the row of the passed pulse; the others are its acupoints.
    /// </summary>
    public class PulseTemplateData : DataSource
    {
        static PulseTemplateData _instance = null;
        private List<AcupointTemplate> _datasheet = new List<AcupointTemplate>();
        private Dictionary<ushort, PulseTemplate> _pulses = new Dictionary<ushort, PulseTemplate>();

        public PulseTemplateData()
        {

        }

        public static PulseTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new PulseTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Pulse_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<AcupointTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _pulses.Clear();
            foreach (AcupointTemplate acupoint in _datasheet)
            {
                PulseTemplate pulse;
                if (!_pulses.TryGetValue(acupoint.PulseID, out pulse))
                {
                    pulse = new PulseTemplate(acupoint.PulseID);
                    _pulses.Add(acupoint.PulseID, pulse);
                }
                pulse.AddAcupoint(acupoint);
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<ushort, PulseTemplate> GetPulseData()
        {
            return _pulses;
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public PulseTemplate GetPulseTemplate(ushort pulseID, bool isLog = true)
        {
            PulseTemplate pulse;
            _pulses.TryGetValue(pulseID, out pulse);
            if (pulse == null && isLog)
            {
                Module.Log.Error("PulseTemplateData.GetPulseTemplate can't find the pulse:" + pulseID);
            }
            return pulse;
        }
    }

    /// <summary>
    /// One pulse: its own row, the row shown once it is passed, and its acupoints by ID.
    /// </summary>
    public class PulseTemplate
    {
        private ushort _pulseID;
        private Dictionary<ushort, AcupointTemplate> _acupoints = new Dictionary<ushort, AcupointTemplate>();

        public AcupointTemplate pulseTemplate;
        public AcupointTemplate passPulseTemplate;

        public PulseTemplate(ushort pulseID)
        {
            _pulseID = pulseID;
        }

        /// <summary>
        /// A second row for the same acupoint replaces the first.
        /// </summary>
        public void AddAcupoint(AcupointTemplate acupoint)
        {
            if (acupoint.AcupointID == 0)
            {
                pulseTemplate = acupoint;
            }
            else if (acupoint.AcupointID == PulseFlag.FULL_ACUPOINTS)
            {
                passPulseTemplate = acupoint;
            }
            else
            {
                _acupoints[acupoint.AcupointID] = acupoint;
            }
        }

        /// <summary>
        /// A pulse is shown only when it has both its own row and its passed row.
        /// </summary>
        public bool IsValid()
        {
            return pulseTemplate != null && passPulseTemplate != null;
        }

        public ushort GetPulseID()
        {
            return _pulseID;
        }

        public string GetPulseName()
        {
            return pulseTemplate == null ? string.Empty : pulseTemplate.Name;
        }

        public string GetPulsePicture()
        {
            return pulseTemplate == null ? string.Empty : pulseTemplate.Picture;
        }

        /// <summary>
        /// Returns the live dictionary of the acupoints, not a copy.
        /// </summary>
        public Dictionary<ushort, AcupointTemplate> GetAcupointData()
        {
            return _acupoints;
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public AcupointTemplate GetAcupointTemplate(ushort acupointID, bool isLog = true)
        {
            AcupointTemplate acupoint;
            _acupoints.TryGetValue(acupointID, out acupoint);
            if (acupoint == null && isLog)
            {
                Module.Log.Error("PulseTemplate.GetAcupointTemplate can't find the acupoint:" + acupointID + " pulse:" + _pulseID);
            }
            return acupoint;
        }
    }

    [Obfuscation(Exclude = true)]
    public class AcupointTemplate
    {
        public ushort PulseID;
        public ushort AcupointID;
        public string Name;
        public string Picture;
        public float PosX;
        public float PosY;
        public float NamePosX;
        public float NamePosY;
    }
}
