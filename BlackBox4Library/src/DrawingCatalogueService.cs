/*
 * Builds the dimension data for one fan's drawing catalogue. It validates the fan code, then
 * collects the fan's common dimensions for the requested unit. It can then add one group of motor
 * dimensions for each catalogue size. In every group, rows with a string value become text
 * measures and all other rows become numeric measures. Failures are returned inside the response
 * rather than thrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BlackBox4Library;

internal class DrawingCatalogueService
{
    /// <summary>
    /// Gets the drawing catalogue.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="args">The arguments withFanCode (i.e. SKZ37/24M-EC), Unit (EU/US) and CatalogSize (i.e. 1/1 or *).</param>
    /// <returns>0 success
    /// error.Description 'non valid fancode'
    /// </returns>
    public static GetDrawingCatalogueResponse GetDrawingCatalogue(ref BBDataSet data, GetDrawingArgs args)
    {
        string filter;
        GetDrawingCatalogueData drawingData = new GetDrawingCatalogueData();
        try
        {
            // Quotes are doubled so the code stays a literal in the Select expression, and a null
            // code becomes an empty string.
            filter = string.Format("FanCode = '{0}'", args.FanCode?.Replace("'", "''"));

            BBDataSet.FanDataRow[] Fan = (BBDataSet.FanDataRow[])data.FanData.Select(filter);
            if (Fan.Length == 0)
            {
                return new GetDrawingCatalogueResponse(ErrorCode.InvalidFanCode);
            }


            string SerieCode = Fan[0].SerieCode; // HGZ, SAZ etc.
            // The unit condition is added to the fan code condition, so Dimension rows must match
            // both.
            filter += string.Format(" AND Unit='{0}'", args.Unit?.Replace("'", "''"));

            BBDataSet.DimensionRow[] Dimension = (BBDataSet.DimensionRow[])data.Dimension.Select(filter, "MeasureCode");
            List<Measure> measures = new List<Measure>();
            List<TextMeasure> textMeasures = new List<TextMeasure>();
            // DrawingCode is overwritten on every row, so it ends up as the FileName of the last
            // row in MeasureCode order.
            foreach (var m in Dimension)
            {
                drawingData.CommonDrawingData.DrawingCode = m.FileName;
                // A row with a non-empty StringValue becomes a text measure, and its NumericValue
                // is ignored.
                if (!string.IsNullOrEmpty(m.StringValue))
                {
                    TextMeasure meas = new TextMeasure();
                    meas.Tag = m.MeasureCode;
                    meas.Value = m.StringValue;
                    textMeasures.Add(meas);
                }
                else
                {
                    Measure meas = new Measure();
                    meas.Tag = m.MeasureCode;
                    meas.Value = m.NumericValue;
                    measures.Add(meas);
                }
            }
            drawingData.CommonDrawingData.Measures = measures.ToArray();
            drawingData.CommonDrawingData.TextMeasures = textMeasures.ToArray();

            // A null, empty or "-" CatalogSize skips the motor section, and MotorDrawingData is
            // then never assigned here.
            if (!string.IsNullOrEmpty(args.CatalogSize) && !args.CatalogSize.Equals("-"))
            {
                // "*" selects every catalogue size of the fan, while any other value filters on
                // that one size.
                if (args.CatalogSize.Equals("*"))
                    filter = string.Format("FanCode='{0}'", args.FanCode?.Replace("'", "''"));
                else
                    filter = string.Format("FanCode='{0}' and CatalogueSize='{1}'", args.FanCode?.Replace("'", "''"), args.CatalogSize?.Replace("'", "''"));

                // Sorting by CatalogueSize first keeps all rows of one size together, which the
                // grouping below depends on.
                BBDataSet.DimensionWithMotorRow[] DimensionMot = (BBDataSet.DimensionWithMotorRow[])data.DimensionWithMotor.Select(filter, "CatalogueSize, MeasureCode");
                List<GetDrawingMotorData> draws = new List<GetDrawingMotorData>();
                GetDrawingMotorData motorDrawing= new GetDrawingMotorData();
                foreach (var m in DimensionMot)
                {
                    // The first row opens the first group and starts fresh measure lists,
                    // replacing the lists used for the common data.
                    if (string.IsNullOrEmpty(motorDrawing.CatalogSize))
                    {
                        motorDrawing.CatalogSize = m.CatalogueSize;
                        measures = new List<Measure>();
                        textMeasures = new List<TextMeasure>();
                    }
                    else if (motorDrawing.CatalogSize != m.CatalogueSize)
                    {
                        motorDrawing.DrawingData.Measures = measures.ToArray();
                        motorDrawing.DrawingData.TextMeasures = textMeasures.ToArray();
                        draws.Add(motorDrawing);

                        motorDrawing = new GetDrawingMotorData();
                        motorDrawing.CatalogSize = m.CatalogueSize;
                        measures = new List<Measure>();
                        textMeasures = new List<TextMeasure>();
                    }
                    // Only a non-empty FileName replaces the group's drawing code, so each group
                    // keeps the last non-empty one.
                    if (!string.IsNullOrEmpty(m.FileName))
                    {
                        motorDrawing.DrawingData.DrawingCode = m.FileName;
                    }
                    if (!string.IsNullOrEmpty(m.StringValue))
                    {
                        TextMeasure meas = new TextMeasure();
                        meas.Tag = m.MeasureCode;
                        meas.Value = m.StringValue;
                        textMeasures.Add(meas);
                    }
                    else
                    {
                        Measure meas = new Measure();
                        meas.Tag = m.MeasureCode;
                        meas.Value = m.NumericValue;
                        measures.Add(meas);
                    }

                }
                // The last group is closed here, and with no matching rows MotorDrawingData is
                // left unset.
                if (DimensionMot.Count()>0)
                {
                    motorDrawing.DrawingData.Measures = measures.ToArray();
                    motorDrawing.DrawingData.TextMeasures = textMeasures.ToArray();
                    draws.Add(motorDrawing);
                    drawingData.MotorDrawingData = draws.ToArray();
                }
            }
        }
        catch (Exception ex)
        {
            return new GetDrawingCatalogueResponse(ex);
        }
        return new GetDrawingCatalogueResponse(drawingData);
    }
}
