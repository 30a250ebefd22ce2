/*
 * Defines the fixed set of error codes the library returns, each a number with a short text,
 * exposed to COM through IErrorCode. The constructor is private, so the static fields below are
 * the only instances that exist, and callers pass these shared objects around. Zero means no
 * error, every other code here is negative, and the leading digits group the codes by area.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface for COM clients, so they reach Code and
    /// Description only through IErrorCode.
    /// </summary>
    [
        ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
    ]
    public sealed class ErrorCode : IErrorCode
    {
// Import/Export
        public static readonly ErrorCode InvalidDatabase = new ErrorCode(-100011, @"Invalid database");
        /// <summary>
        /// The -10001x codes cover database and log file problems. A missing database is -100010,
        /// and the two invalid-file cases follow it.
        /// </summary>
        public static readonly ErrorCode InvalidLogFile = new ErrorCode(-100012, @"Invalid log file");

        // Common
        public static readonly ErrorCode NoErrors = new ErrorCode(0, "");
        /// <summary>
        /// -1 stands apart from the large negative codes and reports an empty result rather than a
        /// failed step.
        /// </summary>
        public static readonly ErrorCode NoResults = new ErrorCode(-1, @"Rows not found");
        public static readonly ErrorCode DatabaseNotFound = new ErrorCode(-100010, @"Database not found");

        // Grafici


        public static readonly ErrorCode GetGraphDataRPMError = new ErrorCode(-103001, @"Error in GetGraphDataRPM");
        /// <summary>
        /// The graph codes are not one sequence. RPM uses -103001 and power uses -106001, while
        /// eta, area, instability, sound and reduction share -10500x with one final digit each.
        /// </summary>
        public static readonly ErrorCode GetGraphDataEtaError = new ErrorCode(-105001, @"Error in GetGraphDataEta");
        public static readonly ErrorCode GetGraphDataPowerError = new ErrorCode(-106001, @"Error in GetGraphDataPower");
        public static readonly ErrorCode GetGraphDataAreaError = new ErrorCode(-105002, @"Error in GetGraphDataArea");
        public static readonly ErrorCode GetGraphDataInstabError = new ErrorCode(-105003, @"Error in GetGraphDataInstab");
        public static readonly ErrorCode GetGraphDataSoundError = new ErrorCode(-105004, @"Error in GetGraphDataSound");
        public static readonly ErrorCode GetGraphDataReductionError = new ErrorCode(-105005, @"Error in GetGraphDataReduction");

// Errori suggerimento potenza
        public static readonly ErrorCode PowerSuggestedError = new ErrorCode(-240001, @"Error calculating power suggested");

// Errori EN261
        // FIND SPETTRO
        public static readonly ErrorCode FindSpectrumError = new ErrorCode(-240100, @"Find spectrum error");

        // FIND ERA
        public static readonly ErrorCode FindEraError = new ErrorCode(-240200, @"Find era error");

// RENDIMENTO
        public static readonly ErrorCode InvalidInputParameters = new ErrorCode(-301001, @"Invalid input parameters");
        /// <summary>
        /// Each rejected input in the -302xxx range has its own code, so a caller can tell which
        /// argument failed from the number alone.
        /// </summary>
        public static readonly ErrorCode InvalidVolume = new ErrorCode(-302001, @"Invalid volume");
        public static readonly ErrorCode InvalidPressure = new ErrorCode(-302002, @"Invalid pressure");
        public static readonly ErrorCode InvalidMotorBrand = new ErrorCode(-302010, @"Invalid motor brand");
        public static readonly ErrorCode InvalidMotorVoltage = new ErrorCode(-302011, @"Invalid motor voltage");
        public static readonly ErrorCode InvalidMotorFrequency = new ErrorCode(-302012, @"Invalid motor frequency");
        public static readonly ErrorCode InvalidFanCode = new ErrorCode(-302013, @"Invalid fan code");
        public static readonly ErrorCode InvalidWorkingRPM = new ErrorCode(-302014, @"Invalid working RPM");
        public static readonly ErrorCode InvalidWorkingPower = new ErrorCode(-302015, @"Invalid working power");
        public static readonly ErrorCode InvalidDRFCoefficient = new ErrorCode(-302016, @"Invalid DRF coefficient");        
        public static readonly ErrorCode InvalidMDensity = new ErrorCode(-302018, @"Invalid density");
        public static readonly ErrorCode InvalidTransmissionType = new ErrorCode(-302019, @"Invalid transmission type");
        public static readonly ErrorCode InvalidAltitude = new ErrorCode(-302064, @"Invalid altitude");        
        /// <summary>
        /// -302065 to -302067 describe values beyond the fan's limits, not malformed input.
        /// </summary>
        public static readonly ErrorCode InvalidEffectiveRPM = new ErrorCode(-302065, @"Effective rpm greather than fan max rpm");        
        public static readonly ErrorCode InsufficientMotorPower = new ErrorCode(-302066, @"Insufficient motor power");        
        public static readonly ErrorCode InvalidEffectivePower = new ErrorCode(-302067, @"Effective power greather than fan max power");
        public static readonly ErrorCode InvalidUmidity = new ErrorCode(-302068, @"Invalid umidity");
        public static readonly ErrorCode InvalidTemperature = new ErrorCode(-302069, @"Invalid temperature");

// Errori calcolo potenze sonore

        public static readonly ErrorCode Lw3Error = new ErrorCode(-303107, @"lw3>0 e lw3A>0");
        /// <summary>
        /// The sound-power codes do not follow the level number: Lw3 is -303107, Lw7 is -303108 and
        /// Lw4 is -303109.
        /// </summary>
        public static readonly ErrorCode Lw7Error = new ErrorCode(-303108, @"lw7>0 e lw7A>0");
        public static readonly ErrorCode Lw4Error = new ErrorCode(-303109, @"lw4>0 e lw4A>0");

        /// <summary>
        /// -303125, -303201, -303202 and -303700 share the -303xxx range with the sound codes, so a
        /// test on that range catches more than sound errors.
        /// </summary>
        public static readonly ErrorCode InstabilityError = new ErrorCode(-303125, @"Error calculating instability");

// Errori On-line
        public static readonly ErrorCode ExternalRangeOfPhi = new ErrorCode(-303201, @"External range of phi");

// Errori collaudo
        public static readonly ErrorCode TestNotPassed = new ErrorCode(-303202, @"Test not passed");

// Errore generici
        public static readonly ErrorCode SetInstabilityError = new ErrorCode(-303700, @"Set instability error");
      
        // Combination
        public static readonly ErrorCode InvalidSerieCode = new ErrorCode(-601013, @"Invalid serie code");

        // Cinghie
        public static readonly ErrorCode InvalidMotorPower = new ErrorCode(-701002, @"Invalid power");

        /// <summary>
        /// This group is not in numeric order, and -701006 through -701013 appear after -701021.
        /// Nothing here enforces unique codes, so a new value must be checked against every field.
        /// InvalidDirectory's -701013 differs from InvalidSerieCode's -601013 only in its leading
        /// digits.
        /// </summary>
        public static readonly ErrorCode InvalidPoles = new ErrorCode(-701014, @"Invalid poles");

        public static readonly ErrorCode InvalidShaftDiameter = new ErrorCode(-701015, @"Invalid shaft diameter");

        public static readonly ErrorCode InvalidMaxLife = new ErrorCode(-701016, @"Invalid max life");

        public static readonly ErrorCode InvalidBearingFactor = new ErrorCode(-701017, @"Invalid bearing factor");

        public static readonly ErrorCode InvalidRadialCharge = new ErrorCode(-701018, @"Invalid radial charge");

        public static readonly ErrorCode InvalidPulleyDiameter = new ErrorCode(-701019, @"Invalid pulley diameter");

        public static readonly ErrorCode InvalidMotorRPM = new ErrorCode(-701020, @"Invalid motor RPM");

        public static readonly ErrorCode InvalidSupportType = new ErrorCode(-701021, @"Invalid support type");

        public static readonly ErrorCode InvalidGroovesNumber = new ErrorCode(-701006, @"Invalid grooves number");

        public static readonly ErrorCode InvalidInteraxis = new ErrorCode(-701008, @"Invalid interaxis");

        public static readonly ErrorCode InvalidBearingLife = new ErrorCode(-701011, @"Invalid bearing life");

        public static readonly ErrorCode InvalidServiceFactor = new ErrorCode(-701012, @"Invalid service factor");

        public static readonly ErrorCode InvalidDirectory = new ErrorCode(-701013, @"Invalid Directory");

        public static readonly ErrorCode InvalidPowerCoefficient = new ErrorCode(-701022, @"Invalid power coefficient.");
        /// <summary>
        /// Both fields are readonly and set once in the constructor, so an instance never changes
        /// after static initialisation.
        /// </summary>
        private readonly int code;
        private readonly string description;
        /// <summary>
        /// Only this class can call the constructor, so no new codes can be created elsewhere.
        /// </summary>
        private ErrorCode(int code, string description)
        {
            this.code = code;
            this.description = description;
        }

        /// <summary>
        /// NoErrors is the only value here whose Code is 0.
        /// </summary>
        public int Code
        {
            get
            {
                return this.code;
            }
        }

        /// <summary>
        /// Description is empty for NoErrors and holds a short text for every other code.
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }
        }

    }
}
