/*
 * Holds one motor's catalogue data as a mutable IMotor with an auto-property per value, so every
 * property can be set freely after construction. Create is the only code here that fills it from
 * stored data: it copies each column of a BBDataSet.MotorRow into the property of the matching
 * name in one object initializer. Callers can also build an instance with the same initializer
 * syntax themselves. No property is checked or derived here, so values pass through exactly as
 * given.
 */
using System;
using BlackBox4Library;

/// <summary>
/// Motore letto da una riga della tabella Motor, o composto a mano dai campi sciolti.
/// </summary>
internal sealed class EmptyMotor : IMotor
{
    #region IMotor Members

    public string Code { get; set; }

    public string Brand { get; set; }

    public string MotorType { get; set; }

    public string Name { get; set; }

    public string Size { get; set; }

    public string Class { get; set; }

    public string Isolation { get; set; }

    public string Poles { get; set; }

    public string BearingType { get; set; }

    /// <summary>
    /// RPM and RPMB, like Power, PowerB and PowerBHP, are separate values copied independently;
    /// none is computed from another.
    /// </summary>
    public int RPM { get; set; }

    public int RPMB { get; set; }

    public double ShaftDiameter { get; set; }

    public double MinPulleyDiameter { get; set; }

    public int Voltage { get; set; }

    public int Frequency { get; set; }

    public int MaxLife { get; set; }

    public double Power { get; set; }

    public double RadialCharge { get; set; }

    public double BearingFactor { get; set; }

    public double PowerB { get; set; }

    public double PowerBHP { get; set; }

    public string EfficiencyType { get; set; }

    public double NominalAmpere { get; set; }

    public double NominalEfficiency { get; set; }

    public double Weight { get; set; }

    public string CatalogSize { get; set; }

    public double ShaftLength { get; set; }

    public double ShaftFoot { get; set; }

    public double FootInterax { get; set; }

    public double Length { get; set; }

    public double Inertia { get; set; }

    public double StartingCurrent { get; set; }

    public double CosPhi { get; set; }

    public int RPMMax { get; set; }

    public int RPMMin { get; set; }

    #endregion

    /// <summary>
    /// Copies all 35 values one for one, so after Create no property keeps its default. A null row
    /// throws NullReferenceException at the first read, and an exception from any column read ends
    /// Create with no motor returned. The row's RPMmax and RPMmin columns feed RPMMax and RPMMin,
    /// the only pairs whose casing differs.
    /// </summary>
    public static EmptyMotor Create(BBDataSet.MotorRow row)
    {
        return new EmptyMotor
        {
            Code = row.MotorCode,
            Brand = row.Brand,
            MotorType = row.MotorType,
            Name = row.Name,
            Size = row.Size,
            Class = row.Class,
            Isolation = row.Isolation,
            Poles = row.Poles,
            BearingType = row.BearingType,
            RPM = row.RPM,
            RPMB = row.RPMB,
            ShaftDiameter = row.ShaftDiameter,
            MinPulleyDiameter = row.MinPulleyDiameter,
            Voltage = row.Voltage,
            Frequency = row.Frequency,
            MaxLife = row.MaxLife,
            Power = row.Power,
            RadialCharge = row.RadialCharge,
            BearingFactor = row.BearingFactor,
            PowerB = row.PowerB,
            PowerBHP = row.PowerBHP,
            EfficiencyType = row.EfficiencyType,
            NominalAmpere = row.NominalAmpere,
            NominalEfficiency = row.NominalEfficiency,
            Weight = row.Weight,
            CatalogSize = row.CatalogSize,
            ShaftLength = row.ShaftLength,
            ShaftFoot = row.ShaftFoot,
            FootInterax = row.FootInterax,
            Length = row.Length,
            Inertia = row.Inertia,
            StartingCurrent = row.StartingCurrent,
            CosPhi = row.CosPhi,
            RPMMax = row.RPMmax,
            RPMMin = row.RPMmin
        };
    }
}
