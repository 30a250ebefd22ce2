/*
 * Builds a family of pressure-versus-flow curves for one fan so they can be charted. The fan's row
 * in the data set supplies fifth-degree polynomial coefficients, which are evaluated on a grid of
 * 100 flow coefficients. Each curve is then scaled to one rotational speed by calcola_unacurva.
 * Every point gets dynamic-pressure, outlet, ATEX and static-pressure corrections before it is
 * copied into a SafeArrayCollection. The speeds are either derived from the fan's RPM range or
 * read from a pipe-separated list in the fan code, and CalcolaPunto applies the same corrections
 * to a single point.
 */
using System;
using System.Data;
using BlackBox4Library;

/// <summary>
/// Every member is static and works only on arrays it allocates or receives, so calls share no
/// state.
/// </summary>
internal class FanGraphCalculator
  {
/// <summary>
/// Returns one curve per speed or an ErrorCode response: NoResults when the fan code or its ATEX
/// coefficients are absent, GetGraphDataRPMError when anything inside the try throws.
/// </summary>
public static GetGraphDataRPMResponse GetGraphDataRPM(ref BBDataSet data, GetGraphDataRPMArgs args)
{
 // A fan code holding "|" carries its own speed list and takes the list-based path instead of
 // generated speeds.
 if (args.FanCode.Contains("|"))
 {
 return GetGraphDataRPMFromList(ref data, args);
 }
  long lContaCurva = 0,
lRpm,
i,
j;
// Holds up to 102 curves of 102 slots as a flat array: point j of curve i sits at i*102+j, with
// 1-based i and j, so slot 0 of each row is left unused.
double[] Q_curvestore = new double[10404]; // Array delle portate (X) dell'intera famiglia di curve
long lNA;

double[] rpm_array = new double[CurveNum.RPM]; // array con i RPM delle curve

double x0, dNXPoint, density;
int nurpm;
int nDelta;

int rpmStep, rpm;
double outletCorrection, dynamicPressure;
double DNC = 0;
SafeArrayCollection fanChart = new SafeArrayCollection(CurveNum.RPM);

			double[] unmin = new double[102];
			double[] dmax = new double[102];
			double[] curveRpms = new double[17];
			// Indexed from 1 to 100 to match the curve points, so entries 0 and 101 stay at their
			// defaults.
			FanCoefficients[] fan_drag = new FanCoefficients[102]; // Array temporaneo ventilatore
			CurveData[] diag_vent = new CurveData[17];

			double[] P_curvestore = new double[10404]; // Array delle pressioni (Y) dell'intera famiglia di curve 

			try
  {
  // Doubling single quotes keeps a quote inside the code from ending the filter literal; only the
  // first matching row is used.
  var resultRow = (BBDataSet.FanDataRow[])data.FanData.Select($"FanCode='{args.FanCode.Replace("'", "''")}'");

			if (resultRow.Length == 0)
   {
   return new GetGraphDataRPMResponse(ErrorCode.NoResults);
   }

			nurpm = args.WorkingRPM;

			BBDataSet.FanDataRow fd = resultRow[0];


			if (!FanCalculator.HasAtexCoefficient(fd, args.AtexType))
			{
			    return new GetGraphDataRPMResponse(ErrorCode.NoResults);
			}

			lRpm = 1;
   
   x0 = fd.PhiMin;
   fan_drag[lRpm].FlowCoefficient = x0;
   // Point 1 is set apart because the loop below starts at 2; only its pressure and efficiency
   // coefficients are filled, not LossA or LossC.
   fan_drag[lRpm].PressureCoefficient = fd.kpsi00 + fd.kpsi01 * fan_drag[lRpm].FlowCoefficient + fd.kpsi02 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 2) + fd.kpsi03 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 3)
      			      + fd.kpsi04 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 4) + fd.kpsi05 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 5);

    fan_drag[lRpm].Efficiency = fd.CoefficientKoe2 * (fd.keta00 + fd.keta01 * fan_drag[lRpm].FlowCoefficient + fd.keta02 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 2) + fd.keta03 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 3)
   			          + fd.keta04 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 4) + fd.keta05 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 5));

   // Picks the end of the flow-coefficient range; 100 points over 99 intervals put point 1 at
   // PhiMin and point 100 at the range end, e.g. PhiMin 0.01 and PhiMax 0.2 give a step of about
   // 0.00192.
   if (fd.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free)
   {
   dNXPoint = (fd.PhiMaxChart - fd.PhiMin) / (100 - 1);
   }
   else
   {
   dNXPoint = (fd.PhiMax - fd.PhiMin) / (100 - 1);
   }

   // A positive ATEX-specific range end overrides the one chosen above; a zero or negative one
   // leaves it in place.
   switch (args.AtexType)
   {
   case AtexType.Type1:
   if (fd.PhiMaxChartBocc1 > 0)
    {
    dNXPoint = (fd.PhiMaxChartBocc1 - fd.PhiMin) / (100 - 1);
    }
   break;
   case AtexType.Type2:
   if (fd.PhiMaxChartBocc2 > 0)
    {
    dNXPoint = (fd.PhiMaxChartBocc2 - fd.PhiMin) / (100 - 1);
    }
   break;
   case AtexType.Type3:
   if (fd.PhiMaxChartBocc3 > 0)
    {
    dNXPoint = (fd.PhiMaxChartBocc3 - fd.PhiMin) / (100 - 1);
    }
   break;
   }

			density = args.Density;
    for (i = 2; i <= 100; i++)
    {
    x0 = x0 + dNXPoint;
    fan_drag[i].FlowCoefficient = x0;
    fan_drag[i].PressureCoefficient = fd.kpsi00 + fd.kpsi01 * fan_drag[i].FlowCoefficient + fd.kpsi02 * Math.Pow(fan_drag[i].FlowCoefficient, 2)
    + fd.kpsi03 * Math.Pow(fan_drag[i].FlowCoefficient, 3) + fd.kpsi04 * Math.Pow(fan_drag[i].FlowCoefficient, 4) + fd.kpsi05 * Math.Pow(fan_drag[i].FlowCoefficient, 5);

    fan_drag[i].LossA = fd.kdb000 + fd.kdb001 * fan_drag[i].FlowCoefficient + fd.kdb002 * Math.Pow(fan_drag[i].FlowCoefficient, 2)
    + fd.kdb003 * Math.Pow(fan_drag[i].FlowCoefficient, 3) + fd.kdb004 * Math.Pow(fan_drag[i].FlowCoefficient, 4) + fd.kdb005 * Math.Pow(fan_drag[i].FlowCoefficient, 5);

    fan_drag[i].LossC = fd.kdc000 + fd.kdc001 * fan_drag[i].FlowCoefficient + fd.kdc002 * Math.Pow(fan_drag[i].FlowCoefficient, 2)
    + fd.kdc003 * Math.Pow(fan_drag[i].FlowCoefficient, 3) + fd.kdc004 * Math.Pow(fan_drag[i].FlowCoefficient, 4) + fd.kdc005 * Math.Pow(fan_drag[i].FlowCoefficient, 5);

    fan_drag[i].Efficiency = fd.CoefficientKoe2 * (fd.keta00 + fd.keta01 * fan_drag[i].FlowCoefficient + fd.keta02 * Math.Pow(fan_drag[i].FlowCoefficient, 2)
     				            + fd.keta03 * Math.Pow(fan_drag[i].FlowCoefficient, 3) + fd.keta04 * Math.Pow(fan_drag[i].FlowCoefficient, 4) + fd.keta05 * Math.Pow(fan_drag[i].FlowCoefficient, 5));
    }

   int iMinRPM;
   // A MinRPM of 1 counts as 0 only for the step size; the clamp in the speed loop still uses
   // fd.MinRPM.
   if (fd.MinRPM == 1)
   {
    //Modifica 091221 - per evitare errori sulle curve interpolate dopo rimozione rpm 1 da tabella Fan
    iMinRPM = 0;
   }
   else
   {
    iMinRPM = fd.MinRPM;
   }
   // Splits the speed range into 14 gaps and rounds to tens, e.g. ChartMaxRPM 3000 and MinRPM 0
   // give 214, then 210.
   rpmStep = (int)((fd.ChartMaxRPM - iMinRPM) / 14d);
   rpmStep = (int)(Math.Floor(rpmStep / 10.0 + 0.5) * 10);

   // The quotient of rpmStep+20 by 100 rounds rpmStep to whole hundreds, with remainders of 80 or
   // more carried up to the next hundred.
   DivisionResult wd1 = DivRem(rpmStep + 20, 100);
   // Because rpmStep is now a multiple of ten, its remainder is 0, 10, …, 90, so the tests below
   // cover every case.
   DivisionResult wd2 = DivRem(rpmStep, 100);

   // Remainders of 30 to 70 add a half step of 50; remainders of 0-20 or 80 and above add nothing;
   // e.g. rpmStep 240 gives 100*2+50 = 250, and rpmStep 380 gives 100*4+0 = 400.
   int wn = 0;
   if (wd2.Rem >= 0 && wd2.Rem <= 20)
   {
    wn = 0;
   }
   if (wd2.Rem >= 30 && wd2.Rem <= 70)
   {
    wn = 50;
   }
   if (wd2.Rem >= 80)
   {
    wn = 0;
   }

   int wt;
   // Steps of 50 or less skip the rounding to half-hundreds and are kept as computed.
   if (rpmStep <= 50)
   {
    wt = rpmStep;
   }
   else
   {
    wt = 100 * wd1.Quot + wn;
   }
   rpmStep = wt;

  rpm = fd.ChartMaxRPM;
  nDelta = rpm;
  lRpm = 1;
  // Fills rpm_array from the top index down, so index 14 holds ChartMaxRPM and lower indices
  // hold lower speeds.
  for (lContaCurva = 1; lContaCurva <= 15; lContaCurva++)
  {
   rpm_array[15 - lContaCurva] = rpm;
   // Remembers the curve whose speed lies closest to the working RPM; the strict comparison keeps
   // the first curve found, from the top, on a tie.
   if (nurpm > 0 && Math.Abs(nDelta) > Math.Abs(rpm - nurpm))
   {
    lRpm = lContaCurva;
    nDelta = rpm - nurpm;
   }

   rpm = rpm - rpmStep;
   // Integer division truncates the speed to tens, e.g. 2790 - 210 = 2580 stays, 2585 would become
   // 2580.
   rpm = rpm / 10 * 10;
   if (rpm < fd.MinRPM)
   {
    rpm = fd.MinRPM;
   }

   }
   // The lowest slot is forced to MinRPM whatever the stepping left there.
   rpm_array[0] = fd.MinRPM;
   // lRpm counts from the top, so slot 15 - lRpm holds the nearest speed, e.g. lRpm 3 replaces
   // rpm_array[12] with the working RPM.
   if (nurpm > 0)
    {
     if (lRpm == 1)
     {
      rpm_array[1] = nurpm;
     }
     else
     {
      rpm_array[15 - lRpm] = nurpm;
     }
    }

   // Curve k (1-based) is computed from rpm_array[k-1] and stored at diag_vent[k]; diag_vent
   // and curveRpms are sized 17 so index 15 is valid.
   for (lContaCurva = 1; lContaCurva <= rpm_array.Length; lContaCurva++)
   {
   if (lContaCurva <= (rpm_array.Length))
   {
    // Builds curve k from rpm_array[k-1] into diag_vent[k]; the curve's speed and flow limits go
    // to curveRpms, unmin and dmax.
    calcola_unacurva(rpm_array[lContaCurva - 1], lContaCurva, ref fd, fan_drag, args.Density, ref curveRpms[lContaCurva], ref unmin[lContaCurva], ref dmax[lContaCurva], ref diag_vent);
   }
   }

   //calcola le curve di ADV per scrivere la nuova tabella in memoria
   lNA = lContaCurva - 1;

   for (i = 1; i <= lNA; i++)
   {
   fanChart.Collection[i-1] = new SafeArray(rpm_array[i - 1]);
   for (j = 1; j <= 100; j++)
   {
   // Copies the raw, uncorrected points before the correction pass below rewrites P_curvestore in
   // place.
   Q_curvestore[i * 102 + j] = diag_vent[i].Punto[j].X;
   P_curvestore[i * 102 + j] = diag_vent[i].Punto[j].Y;
   }
   }

  for (i = 1; i <= lNA; i++)
  {
  for (j = 1; j <= 100; j++)
  {
  //calcola perdita di carico
  DNC = 0;
  // In this branch only DNC is computed and dynamicPressure stays 0, so the outlet correction and
  // the static subtraction change nothing.
  if (fd.CurvesType == true)
  {
  //trova velocita' operativa
						dynamicPressure = 0;
						if (fd.AxialWidth != 0)
						{
						    double dDiameter;
						    if (fd.ExternalDiameter != 0)
						    {
						        dDiameter = fd.ExternalDiameter;
						    }
						    else
						    {
						        dDiameter = fd.Diameter;
						    }
						    // Flow is divided by 3600 and by the area of a band of the chosen
						    // diameter and AxialWidth (π·D·b), with millimetres divided by 1000.
						    var velocita = Q_curvestore[i * 102 + j] / 3600 / (dDiameter / 1000 * Math.PI * fd.AxialWidth / 1000);
		  						DNC = density / 2 * velocita * velocita;
		  						}
  }
  else
  {
  var SezioneUscita = fd.OutletHeight / 1000d;
		SezioneUscita = SezioneUscita * (fd.OutletWidth / 1000d);
  // E.g. X 3600 through a 500×400 outlet (0.2 m²) gives velocity 5; with density 1.2 the dynamic
  // pressure is 0.5·1.2·25 = 15.
  var velocita = Q_curvestore[i * 102 + j] / 3600 / SezioneUscita;
		dynamicPressure = 0.5 * density * Math.Pow(velocita, 2);
		DNC = dynamicPressure;
  }
  //correzione geometria di uscita scarico condotto
  if ((fd.LaboratoryInstallation.Equals("A") && args.OutletType == OutletType.Ducted) || (fd.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free))
  {
  // The correction grows from 0 at PhiMin to FreeOutletCoefficient at PhiMax, shaped by
  // ExponentCoefficient, and is applied as a fraction of the dynamic pressure.
  outletCorrection = fd.FreeOutletCoefficient * Math.Pow((fan_drag[j].FlowCoefficient - fd.PhiMin) / (fd.PhiMax - fd.PhiMin), fd.ExponentCoefficient);
		P_curvestore[i * 102 + j] = P_curvestore[i * 102 + j] + dynamicPressure * outletCorrection;
  }
  // The ATEX adjustment receives DNC, which in the band-velocity branch is the only non-zero loss
  // term.
  P_curvestore[i * 102 + j] = FanCalculator.CalculateAtex(fd, P_curvestore[i * 102 + j], DNC, fan_drag[j].FlowCoefficient, args.AtexType);

  if (args.PressureType == PressureType.Static)
  {
				    // Static pressure is total pressure minus dynamic pressure; with CurvesType
				    // set this subtracts 0.
				    P_curvestore[i * 102 + j] = P_curvestore[i * 102 + j] - dynamicPressure;
  }

				// Curve i and point j shift to 0-based positions in the chart collection.
				fanChart.Collection[i - 1].X[j - 1] = Q_curvestore[i * 102 + j];
				fanChart.Collection[i - 1].Y[j - 1] = P_curvestore[i * 102 + j];

  }
  }
  
 } // end try
 catch(Exception)
  {
  // Any exception, including a bad index or a failed lookup, becomes an error response instead of
  // propagating.
  return new GetGraphDataRPMResponse(ErrorCode.GetGraphDataRPMError); 
  }
 
return new GetGraphDataRPMResponse(fanChart);

}

/// <summary>
/// Pairs quotient and remainder in one struct; Math.DivRem truncates toward zero, so a negative
/// dividend gives a negative remainder.
/// </summary>
static DivisionResult DivRem(int a, int b)
{
DivisionResult divRem = new DivisionResult();
divRem.Quot = Math.DivRem(a, b, out divRem.Rem);
return divRem;
}

/// <summary>
/// Scales the dimensionless grid in curva[1..100] to speed nn and stores the points in
/// diag_vent[jj], replacing any curve already there; it returns NoErrors whenever it completes.
/// </summary>
public static ErrorCode calcola_unacurva(double nn, long jj, ref BBDataSet.FanDataRow currentFan, FanCoefficients[] curva, double density, ref double numgiri, ref double v_min, ref double v_max, ref CurveData[] diag_vent)
{
long i;
double po = 0,p1 = 0;

p1 = 2 * Math.PI * nn / 60;
// p1 is the angular speed in radians per second, and po is the tip speed for the diameter in
// millimetres, e.g. 1500 rpm and 500 mm give 157.08 and 39.27.
po = p1 * (currentFan.Diameter / 1000d) / 2;

numgiri = nn;
// Flow limits at PhiMin and PhiMax grow with the cube of the diameter and linearly with speed,
// divided by CoefficientCurve.
v_min = 1d / (currentFan.CoefficientCurve) * (296.08813203268073 * Math.Pow((currentFan.Diameter / 1000d), 3) * nn * currentFan.CoefficientKoe1 * currentFan.PhiMin);
v_max = 1d / (currentFan.CoefficientCurve) * (296.08813203268073 * Math.Pow((currentFan.Diameter / 1000d), 3) * nn * currentFan.CoefficientKoe1 * currentFan.PhiMax);


diag_vent[jj] = new CurveData(nn);

for (i = 1; i <= 100; i++)
{
			    // Flow scales with the flow coefficient, the squared diameter and the tip speed,
			    // so doubling nn doubles X.
			    diag_vent[jj].Punto[i].X = 1d / (currentFan.CoefficientCurve) * currentFan.CoefficientKoe1 * curva[i].FlowCoefficient * 1800 * Math.PI * Math.Pow((currentFan.Diameter / 1000d), 2) * po;
			    // Pressure scales with the square of tip speed, e.g. a coefficient of 1, density
			    // 1.2, tip speed 39.27 and Koe1 1 give 0.5·1.2·1542.1 ≈ 925.3.
			    diag_vent[jj].Punto[i].Y = curva[i].PressureCoefficient * 1 / 2 * density * Math.Pow(po, 2) * Math.Pow(currentFan.CoefficientKoe1, 2);
			} //for i= 1 to 100 'calcola punti curve 
			
return ErrorCode.NoErrors;    
}

/// <summary>
/// Same computation over 0-based points 0 to limit-1; curva and Punto must each hold at least limit
/// entries.
/// </summary>
public static ErrorCode calcola_unacurva(double nn, long jj, ref BBDataSet.FanDataRow currentFan, FanCoefficients[] curva, double density, ref double numgiri, ref double v_min, ref double v_max, ref CurveData[] diag_vent, int limit)
{
long i;
double po = 0, p1 = 0;

p1 = 2 * Math.PI * nn / 60;
po = p1 * (currentFan.Diameter / 1000d) / 2;

numgiri = nn;
v_min = 1d / (currentFan.CoefficientCurve) * (296.08813203268073 * Math.Pow((currentFan.Diameter / 1000d), 3) * nn * currentFan.CoefficientKoe1 * currentFan.PhiMin);
v_max = 1d / (currentFan.CoefficientCurve) * (296.08813203268073 * Math.Pow((currentFan.Diameter / 1000d), 3) * nn * currentFan.CoefficientKoe1 * currentFan.PhiMax);


diag_vent[jj] = new CurveData(nn);

for (i = 0; i < limit; i++)
{
			    diag_vent[jj].Punto[i].X = 1d / (currentFan.CoefficientCurve) * currentFan.CoefficientKoe1 * curva[i].FlowCoefficient * 1800 * Math.PI * Math.Pow((currentFan.Diameter / 1000d), 2) * po;
			    diag_vent[jj].Punto[i].Y = curva[i].PressureCoefficient * 1 / 2 * density * Math.Pow(po, 2) * Math.Pow(currentFan.CoefficientKoe1, 2);
			}
			
return ErrorCode.NoErrors;    
}

/// <summary>
/// Applies the curve pipeline's corrections to one point: dynamic pressure, outlet correction,
/// ATEX, then static subtraction; it returns {x, corrected y}.
/// </summary>
public static double[] CalcolaPunto(ref BBDataSet.FanDataRow fanDataRow, double x, double y, double density, OutletType outletType, PressureType pressureType, FanCoefficients punto, AtexType atexType)
	{
		double yActual = y;
		double results_R = 0;
		double dynamicPressure = 0;
		if (fanDataRow.CurvesType == true)
		{
			if (fanDataRow.AxialWidth != 0)
			{
			    double dDiameter;
			    if (fanDataRow.ExternalDiameter != 0)
			    {
			        dDiameter = fanDataRow.ExternalDiameter;
			    }
			    else
			    {
			        dDiameter = fanDataRow.Diameter;
			    }
			    var velocita = x / 3600 / (dDiameter / 1000 * Math.PI * fanDataRow.AxialWidth / 1000);
				results_R = density / 2 * velocita * velocita;
			}
		}
		else
		{
			double SezioneUscita = fanDataRow.OutletHeight / 1000d * (fanDataRow.OutletWidth / 1000d);
			double velocita = x / 3600 / SezioneUscita;
			dynamicPressure = 0.5 * density * Math.Pow(velocita, 2);
			results_R = dynamicPressure;
		}
		// punto supplies the flow coefficient that places the point between PhiMin and PhiMax for
		// the correction exponent.
		if ((fanDataRow.LaboratoryInstallation.Equals("A") && outletType == OutletType.Ducted) || (fanDataRow.LaboratoryInstallation.Equals("B") && outletType == OutletType.Free))
		{
			var outletCorrection = fanDataRow.FreeOutletCoefficient * Math.Pow((punto.FlowCoefficient - fanDataRow.PhiMin) / (fanDataRow.PhiMax - fanDataRow.PhiMin), fanDataRow.ExponentCoefficient);
			yActual = yActual + dynamicPressure * outletCorrection;
		}
		yActual = FanCalculator.CalculateAtex(fanDataRow, yActual, results_R, punto.FlowCoefficient, atexType);
		if (pressureType == PressureType.Static)
		{
			yActual = yActual - dynamicPressure;
		}

		return new double[] { x, yActual };
	}


  // Gestione per elettroventilatori.
  // Questi contengono, nel campo FanCode il codice del ventilatore base, e una lista ordinata dei possibili RPM, separati da |
  // Il calcolo usa la lista dei RPM e non genera i possibili RPM del ventilatore, ma li prende da input
  static GetGraphDataRPMResponse GetGraphDataRPMFromList(ref BBDataSet data, GetGraphDataRPMArgs args)
  {
// Uses the same 1-based layout and 102-slot stride as GetGraphDataRPM, but with one curve per
// listed speed.
long lRpm,
lContaCurva,
j;
int speedCount = 0;
// The first entry is the base fan code and the rest are RPM values, so speedCount counts the
// speeds; a code ending in "|" leaves an empty last entry and Convert.ToInt32 throws, which the
// catch turns into GetGraphDataRPMError.
string[] rpmList = args.FanCode.Split('|');
// The code is replaced on args before the lookup; args is a struct passed by value, so the caller's
// copy still holds the list after this call.
args.FanCode = rpmList[0];
 // For "F|1000|1500|2000", speedCount is 3 and rpmList[1..3] hold the speeds.
 speedCount = rpmList.Length-1;
double[] Q_curvestore = new double[10404];
long lNA;
// Arrays scale with the list length, while the stores stay fixed at 102 rows, so more than 100
// speeds would index past them and end in the error response.
double[] rpm_array = new double[speedCount]; // array con i RPM delle curve

int rpm;
int nurpm;
int nDelta;
double x0, dNXPoint, density, dynamicPressure, outletCorrection;
SafeArrayCollection fanChart = new SafeArrayCollection(speedCount);

			double[] unmin = new double[102];
			double[] dmax = new double[102];
			double[] curveRpms = new double[speedCount+2];
			FanCoefficients[] fan_drag = new FanCoefficients[102]; // Array temporaneo ventilatore
			CurveData[] diag_vent = new CurveData[speedCount+2];

			double[] P_curvestore = new double[10404]; // Array delle pressioni (Y) dell'intera famiglia di curve 

			try
  {
  var resultRow = (BBDataSet.FanDataRow[])data.FanData.Select($"FanCode='{args.FanCode.Replace("'", "''")}'");

			if (resultRow.Length == 0)
   {
   return new GetGraphDataRPMResponse(ErrorCode.NoResults);
   }

			nurpm = args.WorkingRPM;

			BBDataSet.FanDataRow fd = resultRow[0];


			if (!FanCalculator.HasAtexCoefficient(fd, args.AtexType))
			{
			    return new GetGraphDataRPMResponse(ErrorCode.NoResults);
			}

			lRpm = 1;
			// Builds the same flow-coefficient grid and ATEX range end as the generated-speed
			// path.
			x0 = fd.PhiMin;
			fan_drag[lRpm].FlowCoefficient = x0;
			fan_drag[lRpm].PressureCoefficient = fd.kpsi00 + fd.kpsi01 * fan_drag[lRpm].FlowCoefficient + fd.kpsi02 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 2) + fd.kpsi03 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 3)
      			      + fd.kpsi04 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 4) + fd.kpsi05 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 5);

    fan_drag[lRpm].Efficiency = fd.CoefficientKoe2 * (fd.keta00 + fd.keta01 * fan_drag[lRpm].FlowCoefficient + fd.keta02 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 2) + fd.keta03 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 3)
   			          + fd.keta04 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 4) + fd.keta05 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 5));

   if (fd.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free)
   {
   dNXPoint = (fd.PhiMaxChart - fd.PhiMin) / (100 - 1);
   }
   else
   {
   dNXPoint = (fd.PhiMax - fd.PhiMin) / (100 - 1);
   }

   switch (args.AtexType)
   {
   case AtexType.Type1:
   if (fd.PhiMaxChartBocc1 > 0)
    {
    dNXPoint = (fd.PhiMaxChartBocc1 - fd.PhiMin) / (100 - 1);
    }
   break;
   case AtexType.Type2:
   if (fd.PhiMaxChartBocc2 > 0)
    {
    dNXPoint = (fd.PhiMaxChartBocc2 - fd.PhiMin) / (100 - 1);
    }
   break;
   case AtexType.Type3:
   if (fd.PhiMaxChartBocc3 > 0)
    {
    dNXPoint = (fd.PhiMaxChartBocc3 - fd.PhiMin) / (100 - 1);
    }
   break;
   }

			density = args.Density;
    for (lRpm = 2; lRpm <= 100; lRpm++)
    {
    x0 = x0 + dNXPoint;
    fan_drag[lRpm].FlowCoefficient = x0;

    fan_drag[lRpm].PressureCoefficient = fd.kpsi00 + fd.kpsi01 * fan_drag[lRpm].FlowCoefficient + fd.kpsi02 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 2)
    + fd.kpsi03 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 3) + fd.kpsi04 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 4) + fd.kpsi05 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 5);


    fan_drag[lRpm].LossA = fd.kdb000 + fd.kdb001 * fan_drag[lRpm].FlowCoefficient + fd.kdb002 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 2)
    + fd.kdb003 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 3) + fd.kdb004 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 4) + fd.kdb005 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 5);

    fan_drag[lRpm].LossC = fd.kdc000 + fd.kdc001 * fan_drag[lRpm].FlowCoefficient + fd.kdc002 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 2)
    + fd.kdc003 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 3) + fd.kdc004 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 4) + fd.kdc005 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 5);

    fan_drag[lRpm].Efficiency = fd.CoefficientKoe2 * (fd.keta00 + fd.keta01 * fan_drag[lRpm].FlowCoefficient + fd.keta02 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 2)
     				            + fd.keta03 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 3) + fd.keta04 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 4) + fd.keta05 * Math.Pow(fan_drag[lRpm].FlowCoefficient, 5));
    }

			// The nearest-speed search starts from the distance to the last listed speed.
			rpm = Convert.ToInt32(rpmList[speedCount]);
			nDelta = rpm;
			// Qui inseriamo direttamente la lista ordinata dei possibili RPM
			// e troviamo la curva piu` vicina al punto di lavoro richiesto (nurpm)
			lRpm = 1;
			// Starts from the last listed speed and walks backwards, filling rpm_array from
			// the top down; every stored speed is compared with the working RPM.
			for (lContaCurva = 1; lContaCurva <= speedCount; lContaCurva++)
			{
			    // Walks the list backwards but stores at speedCount - k, so rpm_array keeps the
			    // list order: for "F|1000|1500|2000", k=1 puts 2000 in rpm_array[2].
			    rpm = Convert.ToInt32(rpmList[speedCount + 1 - lContaCurva]);
			    if (rpm < fd.MinRPM)
			    {
			        rpm = fd.MinRPM;
			    }
			    // Unlike the generated path, listed speeds are clamped on both sides, so
			    // out-of-range entries can produce duplicate curves.
			    if (rpm > fd.MaxRPM)
			    {
			        rpm = fd.MaxRPM;
			    }
			    rpm_array[speedCount - lContaCurva] = rpm;
			    // With speeds 1000/1500/2000 and working RPM 1400, the gaps are 600, then 100 at
			    // 1500, so lRpm ends at 2.
			    if (nurpm > 0 && Math.Abs(nDelta) > Math.Abs(rpm - nurpm))
			    {
			        lRpm = lContaCurva;
			        nDelta = rpm - nurpm;
			    }
			}


			// The working RPM takes the slot of the listed speed nearest to it.
			if (nurpm > 0)
			{
			    // Continuing the example, rpm_array[3-2] = rpm_array[1] changes from 1500 to 1400.
			    rpm_array[speedCount - lRpm] = nurpm;
			}

			// The guard always holds inside this loop, so each listed speed yields exactly one
			// curve.
			for (lContaCurva = 1; lContaCurva <= speedCount; lContaCurva++)
			{
			    if (lContaCurva <= speedCount)
			    {
			        calcola_unacurva(rpm_array[lContaCurva - 1], lContaCurva, ref fd, fan_drag, args.Density, ref curveRpms[lContaCurva], ref unmin[lContaCurva], ref dmax[lContaCurva], ref diag_vent);
			    }
			}

   //calcola le curve di ADV per scrivere la nuova tabella in memoria
			lNA = lContaCurva - 1;

			for (lRpm = 1; lRpm <= lNA; lRpm++)
			{
			    fanChart.Collection[lRpm - 1] = new SafeArray(rpm_array[lRpm - 1]);
			    for (j = 1; j <= 100; j++)
			    {
			        // Here copying and correcting happen in one pass per point, unlike the two
			        // passes in GetGraphDataRPM.
			        Q_curvestore[lRpm * 102 + j] = diag_vent[lRpm].Punto[j].X;
			        P_curvestore[lRpm * 102 + j] = diag_vent[lRpm].Punto[j].Y;

			        // Calcola perdita di carico e aggiunge
			        double DNC = 0;
			        // As in the other path, the band-velocity branch sets only DNC and leaves
			        // dynamicPressure at 0.
			        if (fd.CurvesType)
			        {
			            dynamicPressure = 0;
			            if (fd.AxialWidth != 0)
			            {
						    double dDiameter;
						    if (fd.ExternalDiameter != 0)
						    {
						        dDiameter = fd.ExternalDiameter;
						    }
						    else
						    {
						        dDiameter = fd.Diameter;
						    }
						    var velocita = Q_curvestore[lRpm * 102 + j] / 3600 / (dDiameter / 1000 * Math.PI * fd.AxialWidth / 1000);
			                DNC = density / 2 * velocita * velocita;
			            }
			        }
			        else
			        {
			            var SezioneUscita = fd.OutletHeight / 1000d;
			            SezioneUscita = SezioneUscita * (fd.OutletWidth / 1000d);
			            var velocita = Q_curvestore[lRpm * 102 + j] / 3600 / SezioneUscita;
			            dynamicPressure = 0.5 * density * Math.Pow(velocita, 2);
			            DNC = dynamicPressure;
			        }
			        //correzione geometria di uscita scarico condotto
			        if (fd.LaboratoryInstallation.Equals("A") && args.OutletType == OutletType.Ducted || (fd.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free)) // 091221 Fix
			        {
			            outletCorrection = fd.FreeOutletCoefficient * Math.Pow((fan_drag[j].FlowCoefficient - fd.PhiMin) / (fd.PhiMax - fd.PhiMin), fd.ExponentCoefficient);
			            P_curvestore[lRpm * 102 + j] = P_curvestore[lRpm * 102 + j] + dynamicPressure * outletCorrection;
			        }
			        // The point's flow coefficient comes from fan_drag[j], the same grid point the
			        // curve was scaled from.
			        P_curvestore[lRpm * 102 + j] = FanCalculator.CalculateAtex(fd, P_curvestore[lRpm * 102 + j], DNC, fan_drag[j].FlowCoefficient, args.AtexType);

			        if (args.PressureType == PressureType.Static)
			        {
			            P_curvestore[lRpm * 102 + j] = P_curvestore[lRpm * 102 + j] - dynamicPressure;
			        }

			        fanChart.Collection[lRpm - 1].X[j - 1] = Q_curvestore[lRpm * 102 + j];
			        fanChart.Collection[lRpm - 1].Y[j - 1] = P_curvestore[lRpm * 102 + j];

			    }
			}
  } // end try
 catch(Exception)
  {
  return new GetGraphDataRPMResponse(ErrorCode.GetGraphDataRPMError); 
  }
 
// Reached only when every curve has been filled; a missing fan returns earlier with NoResults.
return new GetGraphDataRPMResponse(fanChart);

}

}
