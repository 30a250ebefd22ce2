/*
 * Builds one combined drawing for a fan. It takes the fan's dimensions for the requested unit and,
 * when a catalogue size is given, appends that size's motor dimensions into the same measure
 * lists. Errors come back inside the response instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlackBox4Library;

internal class DrawingService
{
    public static GetDrawingResponse GetDrawing(ref BBDataSet data, GetDrawingArgs args)
    {
        string filter;
        GetDrawingOutputData drawingData = new GetDrawingOutputData();
        try
        {
            filter = string.Format("FanCode = '{0}'", args.FanCode?.Replace("'", "''"));

            BBDataSet.FanDataRow[] Fan = (BBDataSet.FanDataRow[])data.FanData.Select(filter);
            if (Fan.Length == 0)
            {
                return new GetDrawingResponse(ErrorCode.InvalidFanCode);
            }


            string SerieCode = Fan[0].SerieCode; // HGZ, SAZ etc.
            // The unit condition is added to the fan code condition, so Dimension rows must match
            // both.
            filter += string.Format(" AND Unit='{0}'", args.Unit?.Replace("'", "''"));

            BBDataSet.DimensionRow[] Dimension = (BBDataSet.DimensionRow[])data.Dimension.Select(filter, "MeasureCode");
            List<Measure> measures = new List<Measure>();
            List<TextMeasure> textMeasures = new List<TextMeasure>();
            // DrawingCode ends up as the FileName of the last Dimension row in MeasureCode order.
            foreach (var m in Dimension)
            {
                drawingData.DrawingCode = m.FileName;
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

            // A null, empty or "-" CatalogSize means no motor dimensions are added.
            if (!string.IsNullOrEmpty(args.CatalogSize) && !args.CatalogSize.Equals("-"))
            {
                // The size is matched literally, so "*" only finds rows whose CatalogueSize is
                // "*".
                filter = string.Format("FanCode='{0}' and CatalogueSize='{1}'", args.FanCode?.Replace("'", "''"), args.CatalogSize?.Replace("'", "''"));
                BBDataSet.DimensionWithMotorRow[] DimensionMot = (BBDataSet.DimensionWithMotorRow[])data.DimensionWithMotor.Select(filter, "MeasureCode");
                // Motor rows are appended after the fan rows, so the output lists hold fan
                // measures first and then motor measures.
                foreach (var m in DimensionMot)
                {
                    // A motor row with a non-empty FileName replaces the drawing code taken from
                    // the fan rows.
                    if (!string.IsNullOrEmpty(m.FileName))
                    {
                        drawingData.DrawingCode = m.FileName;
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
            }

            // The arrays are built only after both loops, so they hold the fan measures and any
            // motor measures.
            drawingData.Measures = measures.ToArray();
            drawingData.TextMeasures = textMeasures.ToArray();

        }
        catch (Exception ex)
        {
            return new GetDrawingResponse(ex);
        }
        return new GetDrawingResponse(drawingData);
    }


}
