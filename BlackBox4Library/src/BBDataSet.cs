/*
 * Defines the typed DataSet that holds the fan database tables. Its constructor builds nineteen
 * tables, each declaring its columns in code, and adds them under fixed names. Each table class
 * pairs with a row class: the table's NewRowFromBuilder creates rows of that class, and the row's
 * properties read and write columns by name, reading through BBDataRow.Get, which turns DBNull
 * into the type's default. The set's properties look the tables up again by those same names, so
 * every name must agree between TableName, Columns.Add and the accessors. Every table and the set
 * itself also have a serialization constructor that leaves all restoring to the base class.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace BlackBox4Library
{
    /// <summary>
    /// DataSet tipizzato del database dei ventilatori: una tabella tipizzata per ogni tabella
    /// letta dai servizi, con righe tipizzate annidate. Viaggia serializzato in binario dentro
    /// RepositoryInfo (BinarySerialization).
    /// </summary>
    [Serializable]
    public class BBDataSet : DataSet
    {
        /// <summary>
        /// Adds the nineteen tables in alphabetical order. Each table constructor sets its own
        /// TableName, which must equal the string the matching property below looks up. No primary
        /// keys, constraints or relations are declared, so rows of different tables are tied only
        /// by equal values in columns such as FanCode, SerieCode or InteraxisCode.
        /// </summary>
        public BBDataSet()
        {
            // DataSetName names the set itself, for example as the root element when it is written
            // as XML. It plays no part in finding tables.
            this.DataSetName = "BBDataSet";
            this.Tables.Add(new AccessoriesDataTable());
            this.Tables.Add(new BeltDataTable());
            this.Tables.Add(new CometerDataTable());
            this.Tables.Add(new DimensionDataTable());
            this.Tables.Add(new DimensionWithMotorDataTable());
            this.Tables.Add(new EraDataTable());
            this.Tables.Add(new EraAmcaDataTable());
            this.Tables.Add(new FanDataDataTable());
            this.Tables.Add(new FanMotorWeightDataTable());
            this.Tables.Add(new InteraxisDataTable());
            this.Tables.Add(new MotorDataTable());
            this.Tables.Add(new MotorBrandDataTable());
            this.Tables.Add(new PulleyDataTable());
            this.Tables.Add(new PulleyPowerAddDataTable());
            this.Tables.Add(new SafetyPowerDataTable());
            this.Tables.Add(new SerieDataTable());
            this.Tables.Add(new SpectrumDataTable());
            this.Tables.Add(new SpectrumAmcaDataTable());
            this.Tables.Add(new TransmissionDataTable());
        }

        /// <summary>
        /// Restores the set from a serialization stream entirely through DataSet's own constructor.
        /// No tables are added here, so the result holds only what the stream holds.
        /// </summary>
        protected BBDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Each property finds its table by name and casts it. A missing name gives null, and a
        /// table of another class under that name makes the cast throw InvalidCastException.
        /// </summary>
        public AccessoriesDataTable Accessories { get { return (AccessoriesDataTable)this.Tables["Accessories"]; } }
        public BeltDataTable Belt { get { return (BeltDataTable)this.Tables["Belt"]; } }
        public CometerDataTable Cometer { get { return (CometerDataTable)this.Tables["Cometer"]; } }
        public DimensionDataTable Dimension { get { return (DimensionDataTable)this.Tables["Dimension"]; } }
        /// <summary>
        /// DimensionWithMotor has the same six-column shape as Dimension, except that CatalogueSize
        /// stands where Dimension has Unit.
        /// </summary>
        public DimensionWithMotorDataTable DimensionWithMotor { get { return (DimensionWithMotorDataTable)this.Tables["DimensionWithMotor"]; } }
        public EraDataTable Era { get { return (EraDataTable)this.Tables["Era"]; } }
        public EraAmcaDataTable EraAmca { get { return (EraAmcaDataTable)this.Tables["EraAmca"]; } }
        /// <summary>
        /// FanData is the widest table, with 132 columns. Cometer, Dimension, DimensionWithMotor,
        /// FanMotorWeight and Transmission all have a string column with its FanCode name.
        /// </summary>
        public FanDataDataTable FanData { get { return (FanDataDataTable)this.Tables["FanData"]; } }
        public FanMotorWeightDataTable FanMotorWeight { get { return (FanMotorWeightDataTable)this.Tables["FanMotorWeight"]; } }
        public InteraxisDataTable Interaxis { get { return (InteraxisDataTable)this.Tables["Interaxis"]; } }
        public MotorDataTable Motor { get { return (MotorDataTable)this.Tables["Motor"]; } }
        public MotorBrandDataTable MotorBrand { get { return (MotorBrandDataTable)this.Tables["MotorBrand"]; } }
        public PulleyDataTable Pulley { get { return (PulleyDataTable)this.Tables["Pulley"]; } }
        public PulleyPowerAddDataTable PulleyPowerAdd { get { return (PulleyPowerAddDataTable)this.Tables["PulleyPowerAdd"]; } }
        public SafetyPowerDataTable SafetyPower { get { return (SafetyPowerDataTable)this.Tables["SafetyPower"]; } }
        /// <summary>
        /// Serie's code column is named Code, while FanData, SafetyPower and SpectrumAmca have a
        /// string column named SerieCode. Code matching them must use both names.
        /// </summary>
        public SerieDataTable Serie { get { return (SerieDataTable)this.Tables["Serie"]; } }
        public SpectrumDataTable Spectrum { get { return (SpectrumDataTable)this.Tables["Spectrum"]; } }
        public SpectrumAmcaDataTable SpectrumAmca { get { return (SpectrumAmcaDataTable)this.Tables["SpectrumAmca"]; } }
        /// <summary>
        /// Transmission's InteraxisCode column has the same name and type as the first column of
        /// Interaxis.
        /// </summary>
        public TransmissionDataTable Transmission { get { return (TransmissionDataTable)this.Tables["Transmission"]; } }

        /// <summary>
        /// Riga tipizzata: un campo vuoto (DBNull) si legge come il default del suo tipo.
        /// </summary>
        public abstract class BBDataRow : DataRow
        {
            /// <summary>
            /// DataRow has no public constructor, so every row class hands the builder from its
            /// table's NewRowFromBuilder through here.
            /// </summary>
            protected BBDataRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Reads a column by name and unboxes it to T, with DBNull giving default(T): null for
            /// string, 0 for int and double, false for bool. Because the cast is an unboxing, T
            /// must be the column's exact type; for example, Get&lt;double&gt; on an int column
            /// throws InvalidCastException. A name the table lacks throws ArgumentException from
            /// the indexer. A stored 0 and a DBNull read the same, and only IsNull on the row tells
            /// them apart.
            /// </summary>
            protected T Get<T>(string column)
            {
                object value = this[column];
                return value == DBNull.Value ? default(T) : (T)value;
            }
        }

        /// <summary>
        /// Typed table for Accessories. Deriving from TypedTableBase&lt;AccessoriesRow&gt; lets
        /// foreach and LINQ walk the rows as AccessoriesRow without casts, and the three overrides
        /// below keep copies and new rows of this table typed.
        /// </summary>
        [Serializable]
        public class AccessoriesDataTable : TypedTableBase<AccessoriesRow>
        {
            /// <summary>
            /// Declares BaseName, PartType and Description, all strings, in this ordinal order.
            /// These are the same strings AccessoriesRow passes to Get and to the indexer, so
            /// renaming a column means changing both places.
            /// </summary>
            public AccessoriesDataTable()
            {
                this.TableName = "Accessories";
                this.Columns.Add("BaseName", typeof(string));
                this.Columns.Add("PartType", typeof(string));
                this.Columns.Add("Description", typeof(string));
            }

            /// <summary>
            /// The constructor a formatter calls for a serialized AccessoriesDataTable. The base
            /// constructor restores columns and rows, and nothing is added here.
            /// </summary>
            protected AccessoriesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// DataTable calls CreateInstance when it clones or copies itself, so the copy is again
            /// an AccessoriesDataTable rather than a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new AccessoriesDataTable(); }

            /// <summary>
            /// Names the row class DataTable uses when it builds row arrays. It must agree with the
            /// class that NewRowFromBuilder returns.
            /// </summary>
            protected override Type GetRowType() { return typeof(AccessoriesRow); }

            /// <summary>
            /// Reached through NewRow, so every row made for this table is an AccessoriesRow. The
            /// row still has to go through Rows.Add before it belongs to the table.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AccessoriesRow(builder); }
        }

        /// <summary>
        /// Row view over Accessories. Each getter goes through Get, so a DBNull field reads as
        /// null, and each setter writes straight into the column of the same name.
        /// </summary>
        public class AccessoriesRow : BBDataRow
        {
            /// <summary>
            /// Internal, so code outside this assembly obtains rows only from the table's NewRow or
            /// its Rows collection.
            /// </summary>
            internal AccessoriesRow(DataRowBuilder builder) : base(builder) { }

            public string BaseName { get { return Get<string>("BaseName"); } set { this["BaseName"] = value; } }
            public string PartType { get { return Get<string>("PartType"); } set { this["PartType"] = value; } }
            /// <summary>
            /// Description here is a plain string column like the other two; a field never set
            /// reads as null, not as an empty string.
            /// </summary>
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
        }

        /// <summary>
        /// Typed table for Belt, with twelve columns: Brand and Type as strings, Length and eight
        /// doubles whose names begin with C, and the int OrderBy. BeltRow exposes each of them.
        /// </summary>
        [Serializable]
        public class BeltDataTable : TypedTableBase<BeltRow>
        {
            /// <summary>
            /// Ordinal order is Brand, Type, Length, OrderBy, then C1000 to C1003 and C3000 to
            /// C3003. Code that reads columns by position depends on this order; code that goes
            /// through BeltRow by name does not.
            /// </summary>
            public BeltDataTable()
            {
                this.TableName = "Belt";
                this.Columns.Add("Brand", typeof(string));
                this.Columns.Add("Type", typeof(string));
                this.Columns.Add("Length", typeof(double));
                this.Columns.Add("OrderBy", typeof(int));
                this.Columns.Add("C1000", typeof(double));
                this.Columns.Add("C1001", typeof(double));
                this.Columns.Add("C1002", typeof(double));
                this.Columns.Add("C1003", typeof(double));
                this.Columns.Add("C3000", typeof(double));
                this.Columns.Add("C3001", typeof(double));
                this.Columns.Add("C3002", typeof(double));
                this.Columns.Add("C3003", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for the Belt table; all restoring is left to DataTable.
            /// </summary>
            protected BeltDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps Clone and Copy of the Belt table typed, so code casting a copy to
            /// BeltDataTable keeps working.
            /// </summary>
            protected override DataTable CreateInstance() { return new BeltDataTable(); }

            /// <summary>
            /// Must stay in step with NewRowFromBuilder below, both naming BeltRow.
            /// </summary>
            protected override Type GetRowType() { return typeof(BeltRow); }

            /// <summary>
            /// Every Belt row comes from here, so rows from Rows or Select can be cast to BeltRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BeltRow(builder); }
        }

        /// <summary>
        /// Typed access to one Belt row, read through Get with each property's type matching its
        /// column.
        /// </summary>
        public class BeltRow : BBDataRow
        {
            internal BeltRow(DataRowBuilder builder) : base(builder) { }

            public string Brand { get { return Get<string>("Brand"); } set { this["Brand"] = value; } }
            public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
            /// <summary>
            /// Length is a double column, so a DBNull length reads as 0.
            /// </summary>
            public double Length { get { return Get<double>("Length"); } set { this["Length"] = value; } }
            /// <summary>
            /// OrderBy is an int column; a DBNull reads as 0 and would sort before every positive
            /// OrderBy value.
            /// </summary>
            public int OrderBy { get { return Get<int>("OrderBy"); } set { this["OrderBy"] = value; } }
            /// <summary>
            /// The eight C columns are doubles read the same way, and each gives 0 for DBNull,
            /// which a caller cannot tell from a stored 0 without IsNull.
            /// </summary>
            public double C1000 { get { return Get<double>("C1000"); } set { this["C1000"] = value; } }
            public double C1001 { get { return Get<double>("C1001"); } set { this["C1001"] = value; } }
            public double C1002 { get { return Get<double>("C1002"); } set { this["C1002"] = value; } }
            public double C1003 { get { return Get<double>("C1003"); } set { this["C1003"] = value; } }
            public double C3000 { get { return Get<double>("C3000"); } set { this["C3000"] = value; } }
            public double C3001 { get { return Get<double>("C3001"); } set { this["C3001"] = value; } }
            public double C3002 { get { return Get<double>("C3002"); } set { this["C3002"] = value; } }
            public double C3003 { get { return Get<double>("C3003"); } set { this["C3003"] = value; } }
        }

        /// <summary>
        /// Typed table for Cometer: FanCode as a string followed by five double columns.
        /// </summary>
        [Serializable]
        public class CometerDataTable : TypedTableBase<CometerRow>
        {
            /// <summary>
            /// Declares FanCode, Coefficient, ParamK, ParamN, DimensionX and DimensionL in this
            /// ordinal order, with only FanCode a string.
            /// </summary>
            public CometerDataTable()
            {
                this.TableName = "Cometer";
                this.Columns.Add("FanCode", typeof(string));
                this.Columns.Add("Coefficient", typeof(double));
                this.Columns.Add("ParamK", typeof(double));
                this.Columns.Add("ParamN", typeof(double));
                this.Columns.Add("DimensionX", typeof(double));
                this.Columns.Add("DimensionL", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for the Cometer table, delegating entirely to DataTable.
            /// </summary>
            protected CometerDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Returns a fresh CometerDataTable so that clones and copies of this table keep the
            /// typed class.
            /// </summary>
            protected override DataTable CreateInstance() { return new CometerDataTable(); }

            /// <summary>
            /// Row arrays built for Cometer hold CometerRow, the same class NewRowFromBuilder
            /// creates.
            /// </summary>
            protected override Type GetRowType() { return typeof(CometerRow); }

            /// <summary>
            /// Gives NewRow a CometerRow, which the caller still adds through Rows.Add.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CometerRow(builder); }
        }

        /// <summary>
        /// Typed access to one Cometer row.
        /// </summary>
        public class CometerRow : BBDataRow
        {
            internal CometerRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// FanCode reads null when the field is DBNull, so callers comparing it to a code
            /// should expect null.
            /// </summary>
            public string FanCode { get { return Get<string>("FanCode"); } set { this["FanCode"] = value; } }
            /// <summary>
            /// The five double properties each read 0 for DBNull through Get.
            /// </summary>
            public double Coefficient { get { return Get<double>("Coefficient"); } set { this["Coefficient"] = value; } }
            public double ParamK { get { return Get<double>("ParamK"); } set { this["ParamK"] = value; } }
            public double ParamN { get { return Get<double>("ParamN"); } set { this["ParamN"] = value; } }
            public double DimensionX { get { return Get<double>("DimensionX"); } set { this["DimensionX"] = value; } }
            public double DimensionL { get { return Get<double>("DimensionL"); } set { this["DimensionL"] = value; } }
        }

        /// <summary>
        /// Typed table for Dimension: five string columns and one double, NumericValue.
        /// </summary>
        [Serializable]
        public class DimensionDataTable : TypedTableBase<DimensionRow>
        {
            /// <summary>
            /// Declares FanCode, Unit, MeasureCode, FileName, StringValue and NumericValue in this
            /// ordinal order.
            /// </summary>
            public DimensionDataTable()
            {
                this.TableName = "Dimension";
                this.Columns.Add("FanCode", typeof(string));
                this.Columns.Add("Unit", typeof(string));
                this.Columns.Add("MeasureCode", typeof(string));
                this.Columns.Add("FileName", typeof(string));
                this.Columns.Add("StringValue", typeof(string));
                this.Columns.Add("NumericValue", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for the Dimension table; nothing beyond the base class is
            /// restored.
            /// </summary>
            protected DimensionDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of the Dimension table typed as DimensionDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new DimensionDataTable(); }

            /// <summary>
            /// Names DimensionRow as the element type of this table's row arrays, matching
            /// NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(DimensionRow); }

            /// <summary>
            /// Every Dimension row created through NewRow is a DimensionRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DimensionRow(builder); }
        }

        /// <summary>
        /// Typed access to one Dimension row.
        /// </summary>
        public class DimensionRow : BBDataRow
        {
            internal DimensionRow(DataRowBuilder builder) : base(builder) { }

            public string FanCode { get { return Get<string>("FanCode"); } set { this["FanCode"] = value; } }
            public string Unit { get { return Get<string>("Unit"); } set { this["Unit"] = value; } }
            public string MeasureCode { get { return Get<string>("MeasureCode"); } set { this["MeasureCode"] = value; } }
            public string FileName { get { return Get<string>("FileName"); } set { this["FileName"] = value; } }
            /// <summary>
            /// StringValue and NumericValue are separate columns: a DBNull StringValue reads as
            /// null.
            /// </summary>
            public string StringValue { get { return Get<string>("StringValue"); } set { this["StringValue"] = value; } }
            /// <summary>
            /// A DBNull NumericValue reads as 0, so a row holding only text in StringValue shows 0
            /// here.
            /// </summary>
            public double NumericValue { get { return Get<double>("NumericValue"); } set { this["NumericValue"] = value; } }
        }

        /// <summary>
        /// Typed table for DimensionWithMotor, the same six-column shape as Dimension with
        /// CatalogueSize in place of Unit.
        /// </summary>
        [Serializable]
        public class DimensionWithMotorDataTable : TypedTableBase<DimensionWithMotorRow>
        {
            /// <summary>
            /// Declares FanCode, CatalogueSize, MeasureCode, FileName, StringValue and
            /// NumericValue. The column is spelled CatalogueSize here but CatalogSize in Motor and
            /// FanMotorWeight, so code matching these tables must use each table's own name.
            /// </summary>
            public DimensionWithMotorDataTable()
            {
                this.TableName = "DimensionWithMotor";
                this.Columns.Add("FanCode", typeof(string));
                this.Columns.Add("CatalogueSize", typeof(string));
                this.Columns.Add("MeasureCode", typeof(string));
                this.Columns.Add("FileName", typeof(string));
                this.Columns.Add("StringValue", typeof(string));
                this.Columns.Add("NumericValue", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for DimensionWithMotor, handing everything to DataTable.
            /// </summary>
            protected DimensionWithMotorDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of DimensionWithMotor typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new DimensionWithMotorDataTable(); }

            /// <summary>
            /// DimensionWithMotorRow is the row class for arrays of this table, in step with
            /// NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(DimensionWithMotorRow); }

            /// <summary>
            /// Rows made by NewRow here are DimensionWithMotorRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DimensionWithMotorRow(builder); }
        }

        /// <summary>
        /// Typed access to one DimensionWithMotor row.
        /// </summary>
        public class DimensionWithMotorRow : BBDataRow
        {
            internal DimensionWithMotorRow(DataRowBuilder builder) : base(builder) { }

            public string FanCode { get { return Get<string>("FanCode"); } set { this["FanCode"] = value; } }
            /// <summary>
            /// Reads the column under its CatalogueSize spelling; CatalogSize would throw
            /// ArgumentException on this table.
            /// </summary>
            public string CatalogueSize { get { return Get<string>("CatalogueSize"); } set { this["CatalogueSize"] = value; } }
            public string MeasureCode { get { return Get<string>("MeasureCode"); } set { this["MeasureCode"] = value; } }
            public string FileName { get { return Get<string>("FileName"); } set { this["FileName"] = value; } }
            public string StringValue { get { return Get<string>("StringValue"); } set { this["StringValue"] = value; } }
            /// <summary>
            /// Reads 0 for DBNull, as in Dimension.
            /// </summary>
            public double NumericValue { get { return Get<double>("NumericValue"); } set { this["NumericValue"] = value; } }
        }

        /// <summary>
        /// Typed table for Era: three string columns and ten doubles, MinLimit, MaxLimit and eight
        /// Cor columns.
        /// </summary>
        [Serializable]
        public class EraDataTable : TypedTableBase<EraRow>
        {
            /// <summary>
            /// Declares BaseName, DbType, EtaReference, MinLimit, MaxLimit and Cor006 to Cor800,
            /// with the Cor columns in ascending order of their numeric suffix.
            /// </summary>
            public EraDataTable()
            {
                this.TableName = "Era";
                this.Columns.Add("BaseName", typeof(string));
                this.Columns.Add("DbType", typeof(string));
                this.Columns.Add("EtaReference", typeof(string));
                this.Columns.Add("MinLimit", typeof(double));
                this.Columns.Add("MaxLimit", typeof(double));
                this.Columns.Add("Cor006", typeof(double));
                this.Columns.Add("Cor012", typeof(double));
                this.Columns.Add("Cor025", typeof(double));
                this.Columns.Add("Cor050", typeof(double));
                this.Columns.Add("Cor100", typeof(double));
                this.Columns.Add("Cor200", typeof(double));
                this.Columns.Add("Cor400", typeof(double));
                this.Columns.Add("Cor800", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for the Era table; the base restores everything.
            /// </summary>
            protected EraDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of the Era table typed as EraDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new EraDataTable(); }

            /// <summary>
            /// EraRow is the row class for this table's arrays, agreeing with NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(EraRow); }

            /// <summary>
            /// NewRow on the Era table yields an EraRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EraRow(builder); }
        }

        /// <summary>
        /// Typed access to one Era row.
        /// </summary>
        public class EraRow : BBDataRow
        {
            internal EraRow(DataRowBuilder builder) : base(builder) { }

            public string BaseName { get { return Get<string>("BaseName"); } set { this["BaseName"] = value; } }
            public string DbType { get { return Get<string>("DbType"); } set { this["DbType"] = value; } }
            public string EtaReference { get { return Get<string>("EtaReference"); } set { this["EtaReference"] = value; } }
            /// <summary>
            /// MinLimit and MaxLimit both read 0 when DBNull, so an unset limit cannot be told from
            /// a zero limit without IsNull.
            /// </summary>
            public double MinLimit { get { return Get<double>("MinLimit"); } set { this["MinLimit"] = value; } }
            public double MaxLimit { get { return Get<double>("MaxLimit"); } set { this["MaxLimit"] = value; } }
            /// <summary>
            /// The eight Cor properties are doubles, reading 0 for DBNull, and are named with a
            /// capital C.
            /// </summary>
            public double Cor006 { get { return Get<double>("Cor006"); } set { this["Cor006"] = value; } }
            public double Cor012 { get { return Get<double>("Cor012"); } set { this["Cor012"] = value; } }
            public double Cor025 { get { return Get<double>("Cor025"); } set { this["Cor025"] = value; } }
            public double Cor050 { get { return Get<double>("Cor050"); } set { this["Cor050"] = value; } }
            public double Cor100 { get { return Get<double>("Cor100"); } set { this["Cor100"] = value; } }
            public double Cor200 { get { return Get<double>("Cor200"); } set { this["Cor200"] = value; } }
            public double Cor400 { get { return Get<double>("Cor400"); } set { this["Cor400"] = value; } }
            public double Cor800 { get { return Get<double>("Cor800"); } set { this["Cor800"] = value; } }
        }

        /// <summary>
        /// Typed table for EraAmca: BaseName and EraType as strings followed by twenty-four double
        /// columns named cor005 through cor10k.
        /// </summary>
        [Serializable]
        public class EraAmcaDataTable : TypedTableBase<EraAmcaRow>
        {
            /// <summary>
            /// Declares the twenty-four cor columns in ascending suffix order, ending with cor10k.
            /// Unlike Era's Cor columns they start with a lower-case c, and the row accessors use
            /// the same spelling.
            /// </summary>
            public EraAmcaDataTable()
            {
                this.TableName = "EraAmca";
                this.Columns.Add("BaseName", typeof(string));
                this.Columns.Add("EraType", typeof(string));
                this.Columns.Add("cor005", typeof(double));
                this.Columns.Add("cor006", typeof(double));
                this.Columns.Add("cor008", typeof(double));
                this.Columns.Add("cor010", typeof(double));
                this.Columns.Add("cor012", typeof(double));
                this.Columns.Add("cor016", typeof(double));
                this.Columns.Add("cor020", typeof(double));
                this.Columns.Add("cor025", typeof(double));
                this.Columns.Add("cor031", typeof(double));
                this.Columns.Add("cor040", typeof(double));
                this.Columns.Add("cor050", typeof(double));
                this.Columns.Add("cor063", typeof(double));
                this.Columns.Add("cor080", typeof(double));
                this.Columns.Add("cor100", typeof(double));
                this.Columns.Add("cor125", typeof(double));
                this.Columns.Add("cor160", typeof(double));
                this.Columns.Add("cor200", typeof(double));
                this.Columns.Add("cor250", typeof(double));
                this.Columns.Add("cor315", typeof(double));
                this.Columns.Add("cor400", typeof(double));
                this.Columns.Add("cor500", typeof(double));
                this.Columns.Add("cor630", typeof(double));
                this.Columns.Add("cor800", typeof(double));
                this.Columns.Add("cor10k", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for EraAmca, left entirely to DataTable.
            /// </summary>
            protected EraAmcaDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of EraAmca typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new EraAmcaDataTable(); }

            /// <summary>
            /// EraAmcaRow is the row class for arrays of this table, matching NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(EraAmcaRow); }

            /// <summary>
            /// NewRow on EraAmca yields an EraAmcaRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EraAmcaRow(builder); }
        }

        /// <summary>
        /// Typed access to one EraAmca row. Each cor property keeps the lower-case name of its
        /// column.
        /// </summary>
        public class EraAmcaRow : BBDataRow
        {
            internal EraAmcaRow(DataRowBuilder builder) : base(builder) { }

            public string BaseName { get { return Get<string>("BaseName"); } set { this["BaseName"] = value; } }
            /// <summary>
            /// EraType is a string, and Spectrum also has a string column named EraType.
            /// </summary>
            public string EraType { get { return Get<string>("EraType"); } set { this["EraType"] = value; } }
            /// <summary>
            /// Each of the twenty-four cor properties reads its double column, giving 0 for DBNull.
            /// </summary>
            public double cor005 { get { return Get<double>("cor005"); } set { this["cor005"] = value; } }
            public double cor006 { get { return Get<double>("cor006"); } set { this["cor006"] = value; } }
            public double cor008 { get { return Get<double>("cor008"); } set { this["cor008"] = value; } }
            public double cor010 { get { return Get<double>("cor010"); } set { this["cor010"] = value; } }
            public double cor012 { get { return Get<double>("cor012"); } set { this["cor012"] = value; } }
            public double cor016 { get { return Get<double>("cor016"); } set { this["cor016"] = value; } }
            public double cor020 { get { return Get<double>("cor020"); } set { this["cor020"] = value; } }
            public double cor025 { get { return Get<double>("cor025"); } set { this["cor025"] = value; } }
            public double cor031 { get { return Get<double>("cor031"); } set { this["cor031"] = value; } }
            public double cor040 { get { return Get<double>("cor040"); } set { this["cor040"] = value; } }
            public double cor050 { get { return Get<double>("cor050"); } set { this["cor050"] = value; } }
            public double cor063 { get { return Get<double>("cor063"); } set { this["cor063"] = value; } }
            public double cor080 { get { return Get<double>("cor080"); } set { this["cor080"] = value; } }
            public double cor100 { get { return Get<double>("cor100"); } set { this["cor100"] = value; } }
            public double cor125 { get { return Get<double>("cor125"); } set { this["cor125"] = value; } }
            public double cor160 { get { return Get<double>("cor160"); } set { this["cor160"] = value; } }
            public double cor200 { get { return Get<double>("cor200"); } set { this["cor200"] = value; } }
            public double cor250 { get { return Get<double>("cor250"); } set { this["cor250"] = value; } }
            public double cor315 { get { return Get<double>("cor315"); } set { this["cor315"] = value; } }
            public double cor400 { get { return Get<double>("cor400"); } set { this["cor400"] = value; } }
            public double cor500 { get { return Get<double>("cor500"); } set { this["cor500"] = value; } }
            public double cor630 { get { return Get<double>("cor630"); } set { this["cor630"] = value; } }
            public double cor800 { get { return Get<double>("cor800"); } set { this["cor800"] = value; } }
            /// <summary>
            /// The last column, cor10k, breaks the three-digit suffix pattern of the others, and
            /// the accessor uses the same name.
            /// </summary>
            public double cor10k { get { return Get<double>("cor10k"); } set { this["cor10k"] = value; } }
        }

        /// <summary>
        /// Typed table for FanData, the widest table with 132 columns of strings, ints, bools and
        /// doubles.
        /// </summary>
        [Serializable]
        public class FanDataDataTable : TypedTableBase<FanDataRow>
        {
            /// <summary>
            /// Declares, in order: nine strings from FanCode to GroupPowerCoeff; seven ints from
            /// Diameter to BladesNumber; three bools; fifteen ints from MinRPM to
            /// SoundCoefficient2; twenty-six doubles from MaxPower to CorrectionOutletSound;
            /// seventeen bools from CurvesType to Lw7PolydBA; then fifty-five doubles, in eight
            /// groups of six (kpsi, keta, kdb, kdbA, kdc, kdcA, kd5 and kd5A, each numbered 00 to
            /// 05) and seven pot columns numbered 000 to 006.
            /// </summary>
            public FanDataDataTable()
            {
                this.TableName = "FanData";
                this.Columns.Add("FanCode", typeof(string));
                this.Columns.Add("SerieCode", typeof(string));
                this.Columns.Add("BaseName", typeof(string));
                this.Columns.Add("Description", typeof(string));
                this.Columns.Add("Frame", typeof(string));
                this.Columns.Add("TypeOfFan", typeof(string));
                this.Columns.Add("LaboratoryInstallation", typeof(string));
                this.Columns.Add("DefaultTransmissionType", typeof(string));
                this.Columns.Add("GroupPowerCoeff", typeof(string));
                this.Columns.Add("Diameter", typeof(int));
                this.Columns.Add("ExternalDiameter", typeof(int));
                this.Columns.Add("AcousticDiameter", typeof(int));
                this.Columns.Add("AxialWidth", typeof(int));
                this.Columns.Add("OutletHeight", typeof(int));
                this.Columns.Add("OutletWidth", typeof(int));
                this.Columns.Add("BladesNumber", typeof(int));
                this.Columns.Add("BladesType", typeof(bool));
                this.Columns.Add("AspirationType", typeof(bool));
                this.Columns.Add("OtherOutletCalculation", typeof(bool));
                this.Columns.Add("MinRPM", typeof(int));
                this.Columns.Add("MaxRPM", typeof(int));
                this.Columns.Add("CriticalRPM", typeof(int));
                this.Columns.Add("ChartMaxRPM", typeof(int));
                this.Columns.Add("RpmCorrEfficiency", typeof(int));
                this.Columns.Add("RPMInstability1", typeof(int));
                this.Columns.Add("RPMInstability2", typeof(int));
                this.Columns.Add("RPMInstability3", typeof(int));
                this.Columns.Add("MinTemperature", typeof(int));
                this.Columns.Add("MaxTemperature", typeof(int));
                this.Columns.Add("MinTemperatureSP", typeof(int));
                this.Columns.Add("MaxTemperatureSP", typeof(int));
                this.Columns.Add("WarningFlag", typeof(int));
                this.Columns.Add("SoundCoefficient1", typeof(int));
                this.Columns.Add("SoundCoefficient2", typeof(int));
                this.Columns.Add("MaxPower", typeof(double));
                this.Columns.Add("MomentOfInertia", typeof(double));
                this.Columns.Add("EtaMax", typeof(double));
                this.Columns.Add("LeftLimit", typeof(double));
                this.Columns.Add("RightLimit", typeof(double));
                this.Columns.Add("PhiMin", typeof(double));
                this.Columns.Add("PhiMax", typeof(double));
                this.Columns.Add("PhiMed", typeof(double));
                this.Columns.Add("PhiMinAtex", typeof(double));
                this.Columns.Add("PhiMaxChart", typeof(double));
                this.Columns.Add("PhiMaxChartBocc1", typeof(double));
                this.Columns.Add("PhiMaxChartBocc2", typeof(double));
                this.Columns.Add("PhiMaxChartBocc3", typeof(double));
                this.Columns.Add("CoeffKBocc1", typeof(double));
                this.Columns.Add("CoeffKBocc2", typeof(double));
                this.Columns.Add("CoeffKBocc3", typeof(double));
                this.Columns.Add("ExponBocc1", typeof(double));
                this.Columns.Add("ExponBocc2", typeof(double));
                this.Columns.Add("ExponBocc3", typeof(double));
                this.Columns.Add("CoefficientKoe1", typeof(double));
                this.Columns.Add("CoefficientKoe2", typeof(double));
                this.Columns.Add("CoefficientCurve", typeof(double));
                this.Columns.Add("ExponentCoefficient", typeof(double));
                this.Columns.Add("FreeOutletCoefficient", typeof(double));
                this.Columns.Add("CorrectionInletSound", typeof(double));
                this.Columns.Add("CorrectionOutletSound", typeof(double));
                this.Columns.Add("CurvesType", typeof(bool));
                this.Columns.Add("DirectFlag", typeof(bool));
                this.Columns.Add("InverterFlag", typeof(bool));
                this.Columns.Add("TransmissionFlag", typeof(bool));
                this.Columns.Add("IsActive", typeof(bool));
                this.Columns.Add("IsTwinFan", typeof(bool));
                this.Columns.Add("IsOnlyLw6Ok", typeof(bool));
                this.Columns.Add("SpecialFlag", typeof(bool));
                this.Columns.Add("SpectrumCalculation", typeof(bool));
                this.Columns.Add("UseEraFlag", typeof(bool));
                this.Columns.Add("CalculateFictitiusPressure", typeof(bool));
                this.Columns.Add("Lw3Lw7Flag", typeof(bool));
                this.Columns.Add("FlagLw7Lw4", typeof(bool));
                this.Columns.Add("FlagLw7Lw6", typeof(bool));
                this.Columns.Add("Lw4PolydBA", typeof(bool));
                this.Columns.Add("Lw5PolydBA", typeof(bool));
                this.Columns.Add("Lw7PolydBA", typeof(bool));
                this.Columns.Add("kpsi00", typeof(double));
                this.Columns.Add("kpsi01", typeof(double));
                this.Columns.Add("kpsi02", typeof(double));
                this.Columns.Add("kpsi03", typeof(double));
                this.Columns.Add("kpsi04", typeof(double));
                this.Columns.Add("kpsi05", typeof(double));
                this.Columns.Add("keta00", typeof(double));
                this.Columns.Add("keta01", typeof(double));
                this.Columns.Add("keta02", typeof(double));
                this.Columns.Add("keta03", typeof(double));
                this.Columns.Add("keta04", typeof(double));
                this.Columns.Add("keta05", typeof(double));
                this.Columns.Add("kdb000", typeof(double));
                this.Columns.Add("kdb001", typeof(double));
                this.Columns.Add("kdb002", typeof(double));
                this.Columns.Add("kdb003", typeof(double));
                this.Columns.Add("kdb004", typeof(double));
                this.Columns.Add("kdb005", typeof(double));
                this.Columns.Add("kdbA00", typeof(double));
                this.Columns.Add("kdbA01", typeof(double));
                this.Columns.Add("kdbA02", typeof(double));
                this.Columns.Add("kdbA03", typeof(double));
                this.Columns.Add("kdbA04", typeof(double));
                this.Columns.Add("kdbA05", typeof(double));
                this.Columns.Add("kdc000", typeof(double));
                this.Columns.Add("kdc001", typeof(double));
                this.Columns.Add("kdc002", typeof(double));
                this.Columns.Add("kdc003", typeof(double));
                this.Columns.Add("kdc004", typeof(double));
                this.Columns.Add("kdc005", typeof(double));
                this.Columns.Add("kdcA00", typeof(double));
                this.Columns.Add("kdcA01", typeof(double));
                this.Columns.Add("kdcA02", typeof(double));
                this.Columns.Add("kdcA03", typeof(double));
                this.Columns.Add("kdcA04", typeof(double));
                this.Columns.Add("kdcA05", typeof(double));
                this.Columns.Add("kd5000", typeof(double));
                this.Columns.Add("kd5001", typeof(double));
                this.Columns.Add("kd5002", typeof(double));
                this.Columns.Add("kd5003", typeof(double));
                this.Columns.Add("kd5004", typeof(double));
                this.Columns.Add("kd5005", typeof(double));
                this.Columns.Add("kd5A00", typeof(double));
                this.Columns.Add("kd5A01", typeof(double));
                this.Columns.Add("kd5A02", typeof(double));
                this.Columns.Add("kd5A03", typeof(double));
                this.Columns.Add("kd5A04", typeof(double));
                this.Columns.Add("kd5A05", typeof(double));
                this.Columns.Add("pot000", typeof(double));
                this.Columns.Add("pot001", typeof(double));
                this.Columns.Add("pot002", typeof(double));
                this.Columns.Add("pot003", typeof(double));
                this.Columns.Add("pot004", typeof(double));
                this.Columns.Add("pot005", typeof(double));
                this.Columns.Add("pot006", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for FanData; DataTable restores all 132 columns and the
            /// rows.
            /// </summary>
            protected FanDataDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of FanData typed as FanDataDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new FanDataDataTable(); }

            /// <summary>
            /// FanDataRow is the row class for this table's arrays, matching NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(FanDataRow); }

            /// <summary>
            /// NewRow on FanData yields a FanDataRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FanDataRow(builder); }
        }

        /// <summary>
        /// Typed access to one FanData row. Every property's type matches its column type declared
        /// above, which Get's unboxing cast requires.
        /// </summary>
        public class FanDataRow : BBDataRow
        {
            internal FanDataRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// FanCode is read as a string, null when DBNull. Several other tables have a column
            /// with the same name.
            /// </summary>
            public string FanCode { get { return Get<string>("FanCode"); } set { this["FanCode"] = value; } }
            public string SerieCode { get { return Get<string>("SerieCode"); } set { this["SerieCode"] = value; } }
            public string BaseName { get { return Get<string>("BaseName"); } set { this["BaseName"] = value; } }
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
            public string Frame { get { return Get<string>("Frame"); } set { this["Frame"] = value; } }
            public string TypeOfFan { get { return Get<string>("TypeOfFan"); } set { this["TypeOfFan"] = value; } }
            public string LaboratoryInstallation { get { return Get<string>("LaboratoryInstallation"); } set { this["LaboratoryInstallation"] = value; } }
            public string DefaultTransmissionType { get { return Get<string>("DefaultTransmissionType"); } set { this["DefaultTransmissionType"] = value; } }
            /// <summary>
            /// GroupPowerCoeff is a string here, and SafetyPower has a string column with the same
            /// name.
            /// </summary>
            public string GroupPowerCoeff { get { return Get<string>("GroupPowerCoeff"); } set { this["GroupPowerCoeff"] = value; } }
            /// <summary>
            /// The seven dimension-like properties from Diameter to BladesNumber are ints, reading
            /// 0 for DBNull.
            /// </summary>
            public int Diameter { get { return Get<int>("Diameter"); } set { this["Diameter"] = value; } }
            public int ExternalDiameter { get { return Get<int>("ExternalDiameter"); } set { this["ExternalDiameter"] = value; } }
            public int AcousticDiameter { get { return Get<int>("AcousticDiameter"); } set { this["AcousticDiameter"] = value; } }
            public int AxialWidth { get { return Get<int>("AxialWidth"); } set { this["AxialWidth"] = value; } }
            public int OutletHeight { get { return Get<int>("OutletHeight"); } set { this["OutletHeight"] = value; } }
            public int OutletWidth { get { return Get<int>("OutletWidth"); } set { this["OutletWidth"] = value; } }
            public int BladesNumber { get { return Get<int>("BladesNumber"); } set { this["BladesNumber"] = value; } }
            /// <summary>
            /// BladesType, AspirationType and OtherOutletCalculation are bool columns despite their
            /// names, so a DBNull reads as false.
            /// </summary>
            public bool BladesType { get { return Get<bool>("BladesType"); } set { this["BladesType"] = value; } }
            public bool AspirationType { get { return Get<bool>("AspirationType"); } set { this["AspirationType"] = value; } }
            public bool OtherOutletCalculation { get { return Get<bool>("OtherOutletCalculation"); } set { this["OtherOutletCalculation"] = value; } }
            /// <summary>
            /// MinRPM and MaxRPM are ints here, whereas Pulley declares columns of the same names
            /// as doubles, so each table's accessor uses its own type.
            /// </summary>
            public int MinRPM { get { return Get<int>("MinRPM"); } set { this["MinRPM"] = value; } }
            public int MaxRPM { get { return Get<int>("MaxRPM"); } set { this["MaxRPM"] = value; } }
            public int CriticalRPM { get { return Get<int>("CriticalRPM"); } set { this["CriticalRPM"] = value; } }
            public int ChartMaxRPM { get { return Get<int>("ChartMaxRPM"); } set { this["ChartMaxRPM"] = value; } }
            public int RpmCorrEfficiency { get { return Get<int>("RpmCorrEfficiency"); } set { this["RpmCorrEfficiency"] = value; } }
            /// <summary>
            /// The three RPMInstability ints are separate columns, each reading 0 when DBNull.
            /// </summary>
            public int RPMInstability1 { get { return Get<int>("RPMInstability1"); } set { this["RPMInstability1"] = value; } }
            public int RPMInstability2 { get { return Get<int>("RPMInstability2"); } set { this["RPMInstability2"] = value; } }
            public int RPMInstability3 { get { return Get<int>("RPMInstability3"); } set { this["RPMInstability3"] = value; } }
            public int MinTemperature { get { return Get<int>("MinTemperature"); } set { this["MinTemperature"] = value; } }
            public int MaxTemperature { get { return Get<int>("MaxTemperature"); } set { this["MaxTemperature"] = value; } }
            public int MinTemperatureSP { get { return Get<int>("MinTemperatureSP"); } set { this["MinTemperatureSP"] = value; } }
            public int MaxTemperatureSP { get { return Get<int>("MaxTemperatureSP"); } set { this["MaxTemperatureSP"] = value; } }
            /// <summary>
            /// WarningFlag is an int column, not a bool, so it reads as a number, with 0 for
            /// DBNull.
            /// </summary>
            public int WarningFlag { get { return Get<int>("WarningFlag"); } set { this["WarningFlag"] = value; } }
            public int SoundCoefficient1 { get { return Get<int>("SoundCoefficient1"); } set { this["SoundCoefficient1"] = value; } }
            public int SoundCoefficient2 { get { return Get<int>("SoundCoefficient2"); } set { this["SoundCoefficient2"] = value; } }
            /// <summary>
            /// The double block from MaxPower to CorrectionOutletSound reads 0 for DBNull.
            /// </summary>
            public double MaxPower { get { return Get<double>("MaxPower"); } set { this["MaxPower"] = value; } }
            public double MomentOfInertia { get { return Get<double>("MomentOfInertia"); } set { this["MomentOfInertia"] = value; } }
            public double EtaMax { get { return Get<double>("EtaMax"); } set { this["EtaMax"] = value; } }
            public double LeftLimit { get { return Get<double>("LeftLimit"); } set { this["LeftLimit"] = value; } }
            public double RightLimit { get { return Get<double>("RightLimit"); } set { this["RightLimit"] = value; } }
            public double PhiMin { get { return Get<double>("PhiMin"); } set { this["PhiMin"] = value; } }
            public double PhiMax { get { return Get<double>("PhiMax"); } set { this["PhiMax"] = value; } }
            public double PhiMed { get { return Get<double>("PhiMed"); } set { this["PhiMed"] = value; } }
            public double PhiMinAtex { get { return Get<double>("PhiMinAtex"); } set { this["PhiMinAtex"] = value; } }
            public double PhiMaxChart { get { return Get<double>("PhiMaxChart"); } set { this["PhiMaxChart"] = value; } }
            /// <summary>
            /// The Bocc1 to Bocc3 doubles come in three parallel triples: PhiMaxChart, CoeffK and
            /// Expon, each numbered 1 to 3.
            /// </summary>
            public double PhiMaxChartBocc1 { get { return Get<double>("PhiMaxChartBocc1"); } set { this["PhiMaxChartBocc1"] = value; } }
            public double PhiMaxChartBocc2 { get { return Get<double>("PhiMaxChartBocc2"); } set { this["PhiMaxChartBocc2"] = value; } }
            public double PhiMaxChartBocc3 { get { return Get<double>("PhiMaxChartBocc3"); } set { this["PhiMaxChartBocc3"] = value; } }
            public double CoeffKBocc1 { get { return Get<double>("CoeffKBocc1"); } set { this["CoeffKBocc1"] = value; } }
            public double CoeffKBocc2 { get { return Get<double>("CoeffKBocc2"); } set { this["CoeffKBocc2"] = value; } }
            public double CoeffKBocc3 { get { return Get<double>("CoeffKBocc3"); } set { this["CoeffKBocc3"] = value; } }
            public double ExponBocc1 { get { return Get<double>("ExponBocc1"); } set { this["ExponBocc1"] = value; } }
            public double ExponBocc2 { get { return Get<double>("ExponBocc2"); } set { this["ExponBocc2"] = value; } }
            public double ExponBocc3 { get { return Get<double>("ExponBocc3"); } set { this["ExponBocc3"] = value; } }
            public double CoefficientKoe1 { get { return Get<double>("CoefficientKoe1"); } set { this["CoefficientKoe1"] = value; } }
            public double CoefficientKoe2 { get { return Get<double>("CoefficientKoe2"); } set { this["CoefficientKoe2"] = value; } }
            public double CoefficientCurve { get { return Get<double>("CoefficientCurve"); } set { this["CoefficientCurve"] = value; } }
            public double ExponentCoefficient { get { return Get<double>("ExponentCoefficient"); } set { this["ExponentCoefficient"] = value; } }
            public double FreeOutletCoefficient { get { return Get<double>("FreeOutletCoefficient"); } set { this["FreeOutletCoefficient"] = value; } }
            public double CorrectionInletSound { get { return Get<double>("CorrectionInletSound"); } set { this["CorrectionInletSound"] = value; } }
            public double CorrectionOutletSound { get { return Get<double>("CorrectionOutletSound"); } set { this["CorrectionOutletSound"] = value; } }
            /// <summary>
            /// The seventeen bools from CurvesType to Lw7PolydBA read false when DBNull.
            /// </summary>
            public bool CurvesType { get { return Get<bool>("CurvesType"); } set { this["CurvesType"] = value; } }
            public bool DirectFlag { get { return Get<bool>("DirectFlag"); } set { this["DirectFlag"] = value; } }
            public bool InverterFlag { get { return Get<bool>("InverterFlag"); } set { this["InverterFlag"] = value; } }
            public bool TransmissionFlag { get { return Get<bool>("TransmissionFlag"); } set { this["TransmissionFlag"] = value; } }
            /// <summary>
            /// IsActive reads false for a DBNull field, so a row with no value looks the same as an
            /// inactive one unless IsNull is checked.
            /// </summary>
            public bool IsActive { get { return Get<bool>("IsActive"); } set { this["IsActive"] = value; } }
            public bool IsTwinFan { get { return Get<bool>("IsTwinFan"); } set { this["IsTwinFan"] = value; } }
            public bool IsOnlyLw6Ok { get { return Get<bool>("IsOnlyLw6Ok"); } set { this["IsOnlyLw6Ok"] = value; } }
            public bool SpecialFlag { get { return Get<bool>("SpecialFlag"); } set { this["SpecialFlag"] = value; } }
            public bool SpectrumCalculation { get { return Get<bool>("SpectrumCalculation"); } set { this["SpectrumCalculation"] = value; } }
            public bool UseEraFlag { get { return Get<bool>("UseEraFlag"); } set { this["UseEraFlag"] = value; } }
            public bool CalculateFictitiusPressure { get { return Get<bool>("CalculateFictitiusPressure"); } set { this["CalculateFictitiusPressure"] = value; } }
            public bool Lw3Lw7Flag { get { return Get<bool>("Lw3Lw7Flag"); } set { this["Lw3Lw7Flag"] = value; } }
            public bool FlagLw7Lw4 { get { return Get<bool>("FlagLw7Lw4"); } set { this["FlagLw7Lw4"] = value; } }
            public bool FlagLw7Lw6 { get { return Get<bool>("FlagLw7Lw6"); } set { this["FlagLw7Lw6"] = value; } }
            public bool Lw4PolydBA { get { return Get<bool>("Lw4PolydBA"); } set { this["Lw4PolydBA"] = value; } }
            public bool Lw5PolydBA { get { return Get<bool>("Lw5PolydBA"); } set { this["Lw5PolydBA"] = value; } }
            public bool Lw7PolydBA { get { return Get<bool>("Lw7PolydBA"); } set { this["Lw7PolydBA"] = value; } }
            /// <summary>
            /// The coefficient groups run kpsi00 to kpsi05 and keta00 to keta05, all doubles
            /// reading 0 for DBNull, which cannot be told from a stored zero coefficient through
            /// these properties.
            /// </summary>
            public double kpsi00 { get { return Get<double>("kpsi00"); } set { this["kpsi00"] = value; } }
            public double kpsi01 { get { return Get<double>("kpsi01"); } set { this["kpsi01"] = value; } }
            public double kpsi02 { get { return Get<double>("kpsi02"); } set { this["kpsi02"] = value; } }
            public double kpsi03 { get { return Get<double>("kpsi03"); } set { this["kpsi03"] = value; } }
            public double kpsi04 { get { return Get<double>("kpsi04"); } set { this["kpsi04"] = value; } }
            public double kpsi05 { get { return Get<double>("kpsi05"); } set { this["kpsi05"] = value; } }
            public double keta00 { get { return Get<double>("keta00"); } set { this["keta00"] = value; } }
            public double keta01 { get { return Get<double>("keta01"); } set { this["keta01"] = value; } }
            public double keta02 { get { return Get<double>("keta02"); } set { this["keta02"] = value; } }
            public double keta03 { get { return Get<double>("keta03"); } set { this["keta03"] = value; } }
            public double keta04 { get { return Get<double>("keta04"); } set { this["keta04"] = value; } }
            public double keta05 { get { return Get<double>("keta05"); } set { this["keta05"] = value; } }
            /// <summary>
            /// kdb and kdbA, like kdc, kdcA, kd5 and kd5A below, are pairs of six-column groups,
            /// the second of each pair adding an A to the name.
            /// </summary>
            public double kdb000 { get { return Get<double>("kdb000"); } set { this["kdb000"] = value; } }
            public double kdb001 { get { return Get<double>("kdb001"); } set { this["kdb001"] = value; } }
            public double kdb002 { get { return Get<double>("kdb002"); } set { this["kdb002"] = value; } }
            public double kdb003 { get { return Get<double>("kdb003"); } set { this["kdb003"] = value; } }
            public double kdb004 { get { return Get<double>("kdb004"); } set { this["kdb004"] = value; } }
            public double kdb005 { get { return Get<double>("kdb005"); } set { this["kdb005"] = value; } }
            public double kdbA00 { get { return Get<double>("kdbA00"); } set { this["kdbA00"] = value; } }
            public double kdbA01 { get { return Get<double>("kdbA01"); } set { this["kdbA01"] = value; } }
            public double kdbA02 { get { return Get<double>("kdbA02"); } set { this["kdbA02"] = value; } }
            public double kdbA03 { get { return Get<double>("kdbA03"); } set { this["kdbA03"] = value; } }
            public double kdbA04 { get { return Get<double>("kdbA04"); } set { this["kdbA04"] = value; } }
            public double kdbA05 { get { return Get<double>("kdbA05"); } set { this["kdbA05"] = value; } }
            public double kdc000 { get { return Get<double>("kdc000"); } set { this["kdc000"] = value; } }
            public double kdc001 { get { return Get<double>("kdc001"); } set { this["kdc001"] = value; } }
            public double kdc002 { get { return Get<double>("kdc002"); } set { this["kdc002"] = value; } }
            public double kdc003 { get { return Get<double>("kdc003"); } set { this["kdc003"] = value; } }
            public double kdc004 { get { return Get<double>("kdc004"); } set { this["kdc004"] = value; } }
            public double kdc005 { get { return Get<double>("kdc005"); } set { this["kdc005"] = value; } }
            public double kdcA00 { get { return Get<double>("kdcA00"); } set { this["kdcA00"] = value; } }
            public double kdcA01 { get { return Get<double>("kdcA01"); } set { this["kdcA01"] = value; } }
            public double kdcA02 { get { return Get<double>("kdcA02"); } set { this["kdcA02"] = value; } }
            public double kdcA03 { get { return Get<double>("kdcA03"); } set { this["kdcA03"] = value; } }
            public double kdcA04 { get { return Get<double>("kdcA04"); } set { this["kdcA04"] = value; } }
            public double kdcA05 { get { return Get<double>("kdcA05"); } set { this["kdcA05"] = value; } }
            public double kd5000 { get { return Get<double>("kd5000"); } set { this["kd5000"] = value; } }
            public double kd5001 { get { return Get<double>("kd5001"); } set { this["kd5001"] = value; } }
            public double kd5002 { get { return Get<double>("kd5002"); } set { this["kd5002"] = value; } }
            public double kd5003 { get { return Get<double>("kd5003"); } set { this["kd5003"] = value; } }
            public double kd5004 { get { return Get<double>("kd5004"); } set { this["kd5004"] = value; } }
            public double kd5005 { get { return Get<double>("kd5005"); } set { this["kd5005"] = value; } }
            public double kd5A00 { get { return Get<double>("kd5A00"); } set { this["kd5A00"] = value; } }
            public double kd5A01 { get { return Get<double>("kd5A01"); } set { this["kd5A01"] = value; } }
            public double kd5A02 { get { return Get<double>("kd5A02"); } set { this["kd5A02"] = value; } }
            public double kd5A03 { get { return Get<double>("kd5A03"); } set { this["kd5A03"] = value; } }
            public double kd5A04 { get { return Get<double>("kd5A04"); } set { this["kd5A04"] = value; } }
            public double kd5A05 { get { return Get<double>("kd5A05"); } set { this["kd5A05"] = value; } }
            /// <summary>
            /// The pot group has seven columns, pot000 to pot006, one more than the other
            /// coefficient groups.
            /// </summary>
            public double pot000 { get { return Get<double>("pot000"); } set { this["pot000"] = value; } }
            public double pot001 { get { return Get<double>("pot001"); } set { this["pot001"] = value; } }
            public double pot002 { get { return Get<double>("pot002"); } set { this["pot002"] = value; } }
            public double pot003 { get { return Get<double>("pot003"); } set { this["pot003"] = value; } }
            public double pot004 { get { return Get<double>("pot004"); } set { this["pot004"] = value; } }
            public double pot005 { get { return Get<double>("pot005"); } set { this["pot005"] = value; } }
            public double pot006 { get { return Get<double>("pot006"); } set { this["pot006"] = value; } }
        }

        /// <summary>
        /// Typed table for FanMotorWeight, holding only two string columns.
        /// </summary>
        [Serializable]
        public class FanMotorWeightDataTable : TypedTableBase<FanMotorWeightRow>
        {
            /// <summary>
            /// Declares FanCode and CatalogSize, both strings.
            /// </summary>
            public FanMotorWeightDataTable()
            {
                this.TableName = "FanMotorWeight";
                this.Columns.Add("FanCode", typeof(string));
                this.Columns.Add("CatalogSize", typeof(string));
            }

            /// <summary>
            /// Serialization constructor for FanMotorWeight, left to DataTable.
            /// </summary>
            protected FanMotorWeightDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of FanMotorWeight typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new FanMotorWeightDataTable(); }

            /// <summary>
            /// FanMotorWeightRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(FanMotorWeightRow); }

            /// <summary>
            /// NewRow on FanMotorWeight yields a FanMotorWeightRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FanMotorWeightRow(builder); }
        }

        /// <summary>
        /// Typed access to one FanMotorWeight row, with both properties null when DBNull.
        /// </summary>
        public class FanMotorWeightRow : BBDataRow
        {
            internal FanMotorWeightRow(DataRowBuilder builder) : base(builder) { }

            public string FanCode { get { return Get<string>("FanCode"); } set { this["FanCode"] = value; } }
            /// <summary>
            /// Spelled CatalogSize, as in Motor, not CatalogueSize as in DimensionWithMotor.
            /// </summary>
            public string CatalogSize { get { return Get<string>("CatalogSize"); } set { this["CatalogSize"] = value; } }
        }

        /// <summary>
        /// Typed table for Interaxis: nine columns mixing strings, ints, a bool and a double.
        /// </summary>
        [Serializable]
        public class InteraxisDataTable : TypedTableBase<InteraxisRow>
        {
            /// <summary>
            /// Declares InteraxisCode, Type, FanSize, Orientation, MotorSize, Rail, Preferred,
            /// Interax and RailName in this order. The three sizes and Orientation are ints, while
            /// Rail and RailName are strings.
            /// </summary>
            public InteraxisDataTable()
            {
                this.TableName = "Interaxis";
                this.Columns.Add("InteraxisCode", typeof(string));
                this.Columns.Add("Type", typeof(string));
                this.Columns.Add("FanSize", typeof(int));
                this.Columns.Add("Orientation", typeof(int));
                this.Columns.Add("MotorSize", typeof(int));
                this.Columns.Add("Rail", typeof(string));
                this.Columns.Add("Preferred", typeof(bool));
                this.Columns.Add("Interax", typeof(double));
                this.Columns.Add("RailName", typeof(string));
            }

            /// <summary>
            /// Serialization constructor for Interaxis, left to DataTable.
            /// </summary>
            protected InteraxisDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of Interaxis typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new InteraxisDataTable(); }

            /// <summary>
            /// InteraxisRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(InteraxisRow); }

            /// <summary>
            /// NewRow on Interaxis yields an InteraxisRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new InteraxisRow(builder); }
        }

        /// <summary>
        /// Typed access to one Interaxis row.
        /// </summary>
        public class InteraxisRow : BBDataRow
        {
            internal InteraxisRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// InteraxisCode has the same name as the string column in Transmission.
            /// </summary>
            public string InteraxisCode { get { return Get<string>("InteraxisCode"); } set { this["InteraxisCode"] = value; } }
            public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
            public int FanSize { get { return Get<int>("FanSize"); } set { this["FanSize"] = value; } }
            public int Orientation { get { return Get<int>("Orientation"); } set { this["Orientation"] = value; } }
            public int MotorSize { get { return Get<int>("MotorSize"); } set { this["MotorSize"] = value; } }
            public string Rail { get { return Get<string>("Rail"); } set { this["Rail"] = value; } }
            /// <summary>
            /// Preferred is a bool, so a DBNull reads as false, the same as an explicit false.
            /// </summary>
            public bool Preferred { get { return Get<bool>("Preferred"); } set { this["Preferred"] = value; } }
            /// <summary>
            /// Interax is the one double column and reads 0 when DBNull.
            /// </summary>
            public double Interax { get { return Get<double>("Interax"); } set { this["Interax"] = value; } }
            public string RailName { get { return Get<string>("RailName"); } set { this["RailName"] = value; } }
        }

        /// <summary>
        /// Typed table for Motor, with thirty-five columns.
        /// </summary>
        [Serializable]
        public class MotorDataTable : TypedTableBase<MotorRow>
        {
            /// <summary>
            /// Declares the columns from MotorCode to CosPhi in the order below. Poles and Size are
            /// strings, Voltage, Frequency, RPM, RPMmin, RPMmax, RPMB and MaxLife are ints, and the
            /// rest from Power and ShaftDiameter onward are doubles.
            /// </summary>
            public MotorDataTable()
            {
                this.TableName = "Motor";
                this.Columns.Add("MotorCode", typeof(string));
                this.Columns.Add("Brand", typeof(string));
                this.Columns.Add("Voltage", typeof(int));
                this.Columns.Add("Frequency", typeof(int));
                this.Columns.Add("Poles", typeof(string));
                this.Columns.Add("Power", typeof(double));
                this.Columns.Add("RPM", typeof(int));
                this.Columns.Add("RPMmin", typeof(int));
                this.Columns.Add("RPMmax", typeof(int));
                this.Columns.Add("CatalogSize", typeof(string));
                this.Columns.Add("EfficiencyType", typeof(string));
                this.Columns.Add("MotorType", typeof(string));
                this.Columns.Add("Name", typeof(string));
                this.Columns.Add("Size", typeof(string));
                this.Columns.Add("Class", typeof(string));
                this.Columns.Add("Isolation", typeof(string));
                this.Columns.Add("BearingType", typeof(string));
                this.Columns.Add("RPMB", typeof(int));
                this.Columns.Add("ShaftDiameter", typeof(double));
                this.Columns.Add("MinPulleyDiameter", typeof(double));
                this.Columns.Add("MaxLife", typeof(int));
                this.Columns.Add("RadialCharge", typeof(double));
                this.Columns.Add("BearingFactor", typeof(double));
                this.Columns.Add("PowerB", typeof(double));
                this.Columns.Add("PowerBHP", typeof(double));
                this.Columns.Add("NominalAmpere", typeof(double));
                this.Columns.Add("NominalEfficiency", typeof(double));
                this.Columns.Add("Weight", typeof(double));
                this.Columns.Add("ShaftLength", typeof(double));
                this.Columns.Add("ShaftFoot", typeof(double));
                this.Columns.Add("FootInterax", typeof(double));
                this.Columns.Add("Length", typeof(double));
                this.Columns.Add("Inertia", typeof(double));
                this.Columns.Add("StartingCurrent", typeof(double));
                this.Columns.Add("CosPhi", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for Motor, left to DataTable.
            /// </summary>
            protected MotorDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of Motor typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new MotorDataTable(); }

            /// <summary>
            /// MotorRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(MotorRow); }

            /// <summary>
            /// NewRow on Motor yields a MotorRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MotorRow(builder); }
        }

        /// <summary>
        /// Typed access to one Motor row, each property typed as its column.
        /// </summary>
        public class MotorRow : BBDataRow
        {
            internal MotorRow(DataRowBuilder builder) : base(builder) { }

            public string MotorCode { get { return Get<string>("MotorCode"); } set { this["MotorCode"] = value; } }
            /// <summary>
            /// Brand is a string, and MotorBrand has a string column with the same name.
            /// </summary>
            public string Brand { get { return Get<string>("Brand"); } set { this["Brand"] = value; } }
            public int Voltage { get { return Get<int>("Voltage"); } set { this["Voltage"] = value; } }
            public int Frequency { get { return Get<int>("Frequency"); } set { this["Frequency"] = value; } }
            /// <summary>
            /// Poles is a string column, so it reads as text, null when DBNull, and never as a
            /// number.
            /// </summary>
            public string Poles { get { return Get<string>("Poles"); } set { this["Poles"] = value; } }
            public double Power { get { return Get<double>("Power"); } set { this["Power"] = value; } }
            /// <summary>
            /// RPM, RPMmin and RPMmax are ints here, reading 0 for DBNull.
            /// </summary>
            public int RPM { get { return Get<int>("RPM"); } set { this["RPM"] = value; } }
            public int RPMmin { get { return Get<int>("RPMmin"); } set { this["RPMmin"] = value; } }
            public int RPMmax { get { return Get<int>("RPMmax"); } set { this["RPMmax"] = value; } }
            /// <summary>
            /// CatalogSize uses the same spelling as in FanMotorWeight.
            /// </summary>
            public string CatalogSize { get { return Get<string>("CatalogSize"); } set { this["CatalogSize"] = value; } }
            public string EfficiencyType { get { return Get<string>("EfficiencyType"); } set { this["EfficiencyType"] = value; } }
            public string MotorType { get { return Get<string>("MotorType"); } set { this["MotorType"] = value; } }
            public string Name { get { return Get<string>("Name"); } set { this["Name"] = value; } }
            public string Size { get { return Get<string>("Size"); } set { this["Size"] = value; } }
            public string Class { get { return Get<string>("Class"); } set { this["Class"] = value; } }
            public string Isolation { get { return Get<string>("Isolation"); } set { this["Isolation"] = value; } }
            public string BearingType { get { return Get<string>("BearingType"); } set { this["BearingType"] = value; } }
            /// <summary>
            /// RPMB is a separate int column from RPM.
            /// </summary>
            public int RPMB { get { return Get<int>("RPMB"); } set { this["RPMB"] = value; } }
            public double ShaftDiameter { get { return Get<double>("ShaftDiameter"); } set { this["ShaftDiameter"] = value; } }
            public double MinPulleyDiameter { get { return Get<double>("MinPulleyDiameter"); } set { this["MinPulleyDiameter"] = value; } }
            /// <summary>
            /// MaxLife is an int column among the doubles around it, so Get&lt;int&gt; must stay
            /// its reader.
            /// </summary>
            public int MaxLife { get { return Get<int>("MaxLife"); } set { this["MaxLife"] = value; } }
            public double RadialCharge { get { return Get<double>("RadialCharge"); } set { this["RadialCharge"] = value; } }
            public double BearingFactor { get { return Get<double>("BearingFactor"); } set { this["BearingFactor"] = value; } }
            public double PowerB { get { return Get<double>("PowerB"); } set { this["PowerB"] = value; } }
            /// <summary>
            /// PowerB and PowerBHP are two independent double columns; neither is computed from the
            /// other here.
            /// </summary>
            public double PowerBHP { get { return Get<double>("PowerBHP"); } set { this["PowerBHP"] = value; } }
            public double NominalAmpere { get { return Get<double>("NominalAmpere"); } set { this["NominalAmpere"] = value; } }
            public double NominalEfficiency { get { return Get<double>("NominalEfficiency"); } set { this["NominalEfficiency"] = value; } }
            public double Weight { get { return Get<double>("Weight"); } set { this["Weight"] = value; } }
            public double ShaftLength { get { return Get<double>("ShaftLength"); } set { this["ShaftLength"] = value; } }
            public double ShaftFoot { get { return Get<double>("ShaftFoot"); } set { this["ShaftFoot"] = value; } }
            public double FootInterax { get { return Get<double>("FootInterax"); } set { this["FootInterax"] = value; } }
            public double Length { get { return Get<double>("Length"); } set { this["Length"] = value; } }
            public double Inertia { get { return Get<double>("Inertia"); } set { this["Inertia"] = value; } }
            public double StartingCurrent { get { return Get<double>("StartingCurrent"); } set { this["StartingCurrent"] = value; } }
            /// <summary>
            /// CosPhi is the last column and, like the other doubles, reads 0 when DBNull.
            /// </summary>
            public double CosPhi { get { return Get<double>("CosPhi"); } set { this["CosPhi"] = value; } }
        }

        /// <summary>
        /// Typed table for MotorBrand, with two string columns.
        /// </summary>
        [Serializable]
        public class MotorBrandDataTable : TypedTableBase<MotorBrandRow>
        {
            /// <summary>
            /// Declares Brand and Description as strings.
            /// </summary>
            public MotorBrandDataTable()
            {
                this.TableName = "MotorBrand";
                this.Columns.Add("Brand", typeof(string));
                this.Columns.Add("Description", typeof(string));
            }

            /// <summary>
            /// Serialization constructor for MotorBrand, left to DataTable.
            /// </summary>
            protected MotorBrandDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of MotorBrand typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new MotorBrandDataTable(); }

            /// <summary>
            /// MotorBrandRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(MotorBrandRow); }

            /// <summary>
            /// NewRow on MotorBrand yields a MotorBrandRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MotorBrandRow(builder); }
        }

        /// <summary>
        /// Typed access to one MotorBrand row, with both values null when DBNull.
        /// </summary>
        public class MotorBrandRow : BBDataRow
        {
            internal MotorBrandRow(DataRowBuilder builder) : base(builder) { }

            public string Brand { get { return Get<string>("Brand"); } set { this["Brand"] = value; } }
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
        }

        /// <summary>
        /// Typed table for Pulley, with sixteen columns.
        /// </summary>
        [Serializable]
        public class PulleyDataTable : TypedTableBase<PulleyRow>
        {
            /// <summary>
            /// Declares Brand, Type, Ropes, Diameter, OrderBy, TaperLock, MinRPM, MaxRPM, Weight,
            /// Price, Min and MaxShaftDiameter and Coefficient0 to Coefficient3. Ropes and OrderBy
            /// are ints and TaperLock is a string.
            /// </summary>
            public PulleyDataTable()
            {
                this.TableName = "Pulley";
                this.Columns.Add("Brand", typeof(string));
                this.Columns.Add("Type", typeof(string));
                this.Columns.Add("Ropes", typeof(int));
                this.Columns.Add("Diameter", typeof(double));
                this.Columns.Add("OrderBy", typeof(int));
                this.Columns.Add("TaperLock", typeof(string));
                this.Columns.Add("MinRPM", typeof(double));
                this.Columns.Add("MaxRPM", typeof(double));
                this.Columns.Add("Weight", typeof(double));
                this.Columns.Add("Price", typeof(double));
                this.Columns.Add("MinShaftDiameter", typeof(double));
                this.Columns.Add("MaxShaftDiameter", typeof(double));
                this.Columns.Add("Coefficient0", typeof(double));
                this.Columns.Add("Coefficient1", typeof(double));
                this.Columns.Add("Coefficient2", typeof(double));
                this.Columns.Add("Coefficient3", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for Pulley, left to DataTable.
            /// </summary>
            protected PulleyDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of Pulley typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new PulleyDataTable(); }

            /// <summary>
            /// PulleyRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(PulleyRow); }

            /// <summary>
            /// NewRow on Pulley yields a PulleyRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PulleyRow(builder); }
        }

        /// <summary>
        /// Typed access to one Pulley row.
        /// </summary>
        public class PulleyRow : BBDataRow
        {
            internal PulleyRow(DataRowBuilder builder) : base(builder) { }

            public string Brand { get { return Get<string>("Brand"); } set { this["Brand"] = value; } }
            public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
            /// <summary>
            /// Ropes is an int and reads 0 when DBNull.
            /// </summary>
            public int Ropes { get { return Get<int>("Ropes"); } set { this["Ropes"] = value; } }
            public double Diameter { get { return Get<double>("Diameter"); } set { this["Diameter"] = value; } }
            public int OrderBy { get { return Get<int>("OrderBy"); } set { this["OrderBy"] = value; } }
            public string TaperLock { get { return Get<string>("TaperLock"); } set { this["TaperLock"] = value; } }
            /// <summary>
            /// MinRPM and MaxRPM are doubles in this table, unlike the int columns of the same
            /// names in FanData, so Get&lt;double&gt; is the reader that matches.
            /// </summary>
            public double MinRPM { get { return Get<double>("MinRPM"); } set { this["MinRPM"] = value; } }
            public double MaxRPM { get { return Get<double>("MaxRPM"); } set { this["MaxRPM"] = value; } }
            public double Weight { get { return Get<double>("Weight"); } set { this["Weight"] = value; } }
            public double Price { get { return Get<double>("Price"); } set { this["Price"] = value; } }
            public double MinShaftDiameter { get { return Get<double>("MinShaftDiameter"); } set { this["MinShaftDiameter"] = value; } }
            public double MaxShaftDiameter { get { return Get<double>("MaxShaftDiameter"); } set { this["MaxShaftDiameter"] = value; } }
            /// <summary>
            /// Coefficient0 to Coefficient3 are four double columns, each reading 0 for DBNull.
            /// </summary>
            public double Coefficient0 { get { return Get<double>("Coefficient0"); } set { this["Coefficient0"] = value; } }
            public double Coefficient1 { get { return Get<double>("Coefficient1"); } set { this["Coefficient1"] = value; } }
            public double Coefficient2 { get { return Get<double>("Coefficient2"); } set { this["Coefficient2"] = value; } }
            public double Coefficient3 { get { return Get<double>("Coefficient3"); } set { this["Coefficient3"] = value; } }
        }

        /// <summary>
        /// Typed table for PulleyPowerAdd, with two strings and two doubles.
        /// </summary>
        [Serializable]
        public class PulleyPowerAddDataTable : TypedTableBase<PulleyPowerAddRow>
        {
            /// <summary>
            /// Declares Brand, Type, Ratio and PowerAdd. Brand and Type have the same names and
            /// types as the first two columns of Pulley.
            /// </summary>
            public PulleyPowerAddDataTable()
            {
                this.TableName = "PulleyPowerAdd";
                this.Columns.Add("Brand", typeof(string));
                this.Columns.Add("Type", typeof(string));
                this.Columns.Add("Ratio", typeof(double));
                this.Columns.Add("PowerAdd", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for PulleyPowerAdd, left to DataTable.
            /// </summary>
            protected PulleyPowerAddDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of PulleyPowerAdd typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new PulleyPowerAddDataTable(); }

            /// <summary>
            /// PulleyPowerAddRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(PulleyPowerAddRow); }

            /// <summary>
            /// NewRow on PulleyPowerAdd yields a PulleyPowerAddRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PulleyPowerAddRow(builder); }
        }

        /// <summary>
        /// Typed access to one PulleyPowerAdd row.
        /// </summary>
        public class PulleyPowerAddRow : BBDataRow
        {
            internal PulleyPowerAddRow(DataRowBuilder builder) : base(builder) { }

            public string Brand { get { return Get<string>("Brand"); } set { this["Brand"] = value; } }
            public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
            /// <summary>
            /// Ratio and PowerAdd read 0 for DBNull.
            /// </summary>
            public double Ratio { get { return Get<double>("Ratio"); } set { this["Ratio"] = value; } }
            public double PowerAdd { get { return Get<double>("PowerAdd"); } set { this["PowerAdd"] = value; } }
        }

        /// <summary>
        /// Typed table for SafetyPower, with six columns.
        /// </summary>
        [Serializable]
        public class SafetyPowerDataTable : TypedTableBase<SafetyPowerRow>
        {
            /// <summary>
            /// Declares SerieCode, Coupling, MinLimit, MaxLimit, GroupPowerCoeff and Coefficient.
            /// GroupPowerCoeff is a string here, as in FanData.
            /// </summary>
            public SafetyPowerDataTable()
            {
                this.TableName = "SafetyPower";
                this.Columns.Add("SerieCode", typeof(string));
                this.Columns.Add("Coupling", typeof(string));
                this.Columns.Add("MinLimit", typeof(double));
                this.Columns.Add("MaxLimit", typeof(double));
                this.Columns.Add("GroupPowerCoeff", typeof(string));
                this.Columns.Add("Coefficient", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for SafetyPower, left to DataTable.
            /// </summary>
            protected SafetyPowerDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of SafetyPower typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new SafetyPowerDataTable(); }

            /// <summary>
            /// SafetyPowerRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(SafetyPowerRow); }

            /// <summary>
            /// NewRow on SafetyPower yields a SafetyPowerRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SafetyPowerRow(builder); }
        }

        /// <summary>
        /// Typed access to one SafetyPower row.
        /// </summary>
        public class SafetyPowerRow : BBDataRow
        {
            internal SafetyPowerRow(DataRowBuilder builder) : base(builder) { }

            public string SerieCode { get { return Get<string>("SerieCode"); } set { this["SerieCode"] = value; } }
            public string Coupling { get { return Get<string>("Coupling"); } set { this["Coupling"] = value; } }
            /// <summary>
            /// MinLimit and MaxLimit read 0 when DBNull, so an unset bound looks like a zero bound
            /// without IsNull.
            /// </summary>
            public double MinLimit { get { return Get<double>("MinLimit"); } set { this["MinLimit"] = value; } }
            public double MaxLimit { get { return Get<double>("MaxLimit"); } set { this["MaxLimit"] = value; } }
            public string GroupPowerCoeff { get { return Get<string>("GroupPowerCoeff"); } set { this["GroupPowerCoeff"] = value; } }
            public double Coefficient { get { return Get<double>("Coefficient"); } set { this["Coefficient"] = value; } }
        }

        /// <summary>
        /// Typed table for Serie, with nine columns.
        /// </summary>
        [Serializable]
        public class SerieDataTable : TypedTableBase<SerieRow>
        {
            /// <summary>
            /// Declares Code, Description, Application, InletType, OrderIndex, Certificate,
            /// InstallLab, AtexCategory and AisiAllowed. Four of these are ints, plus AtexCategory,
            /// and AisiAllowed is the only bool.
            /// </summary>
            public SerieDataTable()
            {
                this.TableName = "Serie";
                this.Columns.Add("Code", typeof(string));
                this.Columns.Add("Description", typeof(string));
                this.Columns.Add("Application", typeof(int));
                this.Columns.Add("InletType", typeof(int));
                this.Columns.Add("OrderIndex", typeof(int));
                this.Columns.Add("Certificate", typeof(int));
                this.Columns.Add("InstallLab", typeof(string));
                this.Columns.Add("AtexCategory", typeof(int));
                this.Columns.Add("AisiAllowed", typeof(bool));
            }

            /// <summary>
            /// Serialization constructor for Serie, left to DataTable.
            /// </summary>
            protected SerieDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of Serie typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new SerieDataTable(); }

            /// <summary>
            /// SerieRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(SerieRow); }

            /// <summary>
            /// NewRow on Serie yields a SerieRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SerieRow(builder); }
        }

        /// <summary>
        /// Typed access to one Serie row.
        /// </summary>
        public class SerieRow : BBDataRow
        {
            internal SerieRow(DataRowBuilder builder) : base(builder) { }

            public string Code { get { return Get<string>("Code"); } set { this["Code"] = value; } }
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
            /// <summary>
            /// Application, InletType, OrderIndex and Certificate are ints, each 0 when DBNull.
            /// </summary>
            public int Application { get { return Get<int>("Application"); } set { this["Application"] = value; } }
            public int InletType { get { return Get<int>("InletType"); } set { this["InletType"] = value; } }
            public int OrderIndex { get { return Get<int>("OrderIndex"); } set { this["OrderIndex"] = value; } }
            public int Certificate { get { return Get<int>("Certificate"); } set { this["Certificate"] = value; } }
            public string InstallLab { get { return Get<string>("InstallLab"); } set { this["InstallLab"] = value; } }
            /// <summary>
            /// AtexCategory is an int and reads 0 when DBNull.
            /// </summary>
            public int AtexCategory { get { return Get<int>("AtexCategory"); } set { this["AtexCategory"] = value; } }
            /// <summary>
            /// AisiAllowed reads false when DBNull, the same as an explicit false.
            /// </summary>
            public bool AisiAllowed { get { return Get<bool>("AisiAllowed"); } set { this["AisiAllowed"] = value; } }
        }

        /// <summary>
        /// Typed table for Spectrum, with fourteen columns: Era's shape plus EraType, and Value
        /// columns where Era has Cor.
        /// </summary>
        [Serializable]
        public class SpectrumDataTable : TypedTableBase<SpectrumRow>
        {
            /// <summary>
            /// Declares BaseName, DbType, EraType, EtaReference, MinLimit, MaxLimit and Value006 to
            /// Value800, with the eight Value suffixes matching Era's Cor suffixes.
            /// </summary>
            public SpectrumDataTable()
            {
                this.TableName = "Spectrum";
                this.Columns.Add("BaseName", typeof(string));
                this.Columns.Add("DbType", typeof(string));
                this.Columns.Add("EraType", typeof(string));
                this.Columns.Add("EtaReference", typeof(string));
                this.Columns.Add("MinLimit", typeof(double));
                this.Columns.Add("MaxLimit", typeof(double));
                this.Columns.Add("Value006", typeof(double));
                this.Columns.Add("Value012", typeof(double));
                this.Columns.Add("Value025", typeof(double));
                this.Columns.Add("Value050", typeof(double));
                this.Columns.Add("Value100", typeof(double));
                this.Columns.Add("Value200", typeof(double));
                this.Columns.Add("Value400", typeof(double));
                this.Columns.Add("Value800", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for Spectrum, left to DataTable.
            /// </summary>
            protected SpectrumDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of Spectrum typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new SpectrumDataTable(); }

            /// <summary>
            /// SpectrumRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(SpectrumRow); }

            /// <summary>
            /// NewRow on Spectrum yields a SpectrumRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SpectrumRow(builder); }
        }

        /// <summary>
        /// Typed access to one Spectrum row.
        /// </summary>
        public class SpectrumRow : BBDataRow
        {
            internal SpectrumRow(DataRowBuilder builder) : base(builder) { }

            public string BaseName { get { return Get<string>("BaseName"); } set { this["BaseName"] = value; } }
            public string DbType { get { return Get<string>("DbType"); } set { this["DbType"] = value; } }
            /// <summary>
            /// EraType is a string, as in EraAmca.
            /// </summary>
            public string EraType { get { return Get<string>("EraType"); } set { this["EraType"] = value; } }
            public string EtaReference { get { return Get<string>("EtaReference"); } set { this["EtaReference"] = value; } }
            public double MinLimit { get { return Get<double>("MinLimit"); } set { this["MinLimit"] = value; } }
            public double MaxLimit { get { return Get<double>("MaxLimit"); } set { this["MaxLimit"] = value; } }
            /// <summary>
            /// The eight Value properties are doubles that read 0 for DBNull.
            /// </summary>
            public double Value006 { get { return Get<double>("Value006"); } set { this["Value006"] = value; } }
            public double Value012 { get { return Get<double>("Value012"); } set { this["Value012"] = value; } }
            public double Value025 { get { return Get<double>("Value025"); } set { this["Value025"] = value; } }
            public double Value050 { get { return Get<double>("Value050"); } set { this["Value050"] = value; } }
            public double Value100 { get { return Get<double>("Value100"); } set { this["Value100"] = value; } }
            public double Value200 { get { return Get<double>("Value200"); } set { this["Value200"] = value; } }
            public double Value400 { get { return Get<double>("Value400"); } set { this["Value400"] = value; } }
            public double Value800 { get { return Get<double>("Value800"); } set { this["Value800"] = value; } }
        }

        /// <summary>
        /// Typed table for SpectrumAmca: three strings, an int RPM, a double Volume, then
        /// twenty-seven ValueX and twenty-seven ValueY doubles, fifty-nine columns in all.
        /// </summary>
        [Serializable]
        public class SpectrumAmcaDataTable : TypedTableBase<SpectrumAmcaRow>
        {
            /// <summary>
            /// Declares all ValueX columns, 01 to 27, before all ValueY columns, so by ordinal
            /// ValueXn and ValueYn are twenty-seven positions apart, not adjacent.
            /// </summary>
            public SpectrumAmcaDataTable()
            {
                this.TableName = "SpectrumAmca";
                this.Columns.Add("SerieCode", typeof(string));
                this.Columns.Add("BaseName", typeof(string));
                this.Columns.Add("SoundType", typeof(string));
                this.Columns.Add("RPM", typeof(int));
                this.Columns.Add("Volume", typeof(double));
                this.Columns.Add("ValueX01", typeof(double));
                this.Columns.Add("ValueX02", typeof(double));
                this.Columns.Add("ValueX03", typeof(double));
                this.Columns.Add("ValueX04", typeof(double));
                this.Columns.Add("ValueX05", typeof(double));
                this.Columns.Add("ValueX06", typeof(double));
                this.Columns.Add("ValueX07", typeof(double));
                this.Columns.Add("ValueX08", typeof(double));
                this.Columns.Add("ValueX09", typeof(double));
                this.Columns.Add("ValueX10", typeof(double));
                this.Columns.Add("ValueX11", typeof(double));
                this.Columns.Add("ValueX12", typeof(double));
                this.Columns.Add("ValueX13", typeof(double));
                this.Columns.Add("ValueX14", typeof(double));
                this.Columns.Add("ValueX15", typeof(double));
                this.Columns.Add("ValueX16", typeof(double));
                this.Columns.Add("ValueX17", typeof(double));
                this.Columns.Add("ValueX18", typeof(double));
                this.Columns.Add("ValueX19", typeof(double));
                this.Columns.Add("ValueX20", typeof(double));
                this.Columns.Add("ValueX21", typeof(double));
                this.Columns.Add("ValueX22", typeof(double));
                this.Columns.Add("ValueX23", typeof(double));
                this.Columns.Add("ValueX24", typeof(double));
                this.Columns.Add("ValueX25", typeof(double));
                this.Columns.Add("ValueX26", typeof(double));
                this.Columns.Add("ValueX27", typeof(double));
                this.Columns.Add("ValueY01", typeof(double));
                this.Columns.Add("ValueY02", typeof(double));
                this.Columns.Add("ValueY03", typeof(double));
                this.Columns.Add("ValueY04", typeof(double));
                this.Columns.Add("ValueY05", typeof(double));
                this.Columns.Add("ValueY06", typeof(double));
                this.Columns.Add("ValueY07", typeof(double));
                this.Columns.Add("ValueY08", typeof(double));
                this.Columns.Add("ValueY09", typeof(double));
                this.Columns.Add("ValueY10", typeof(double));
                this.Columns.Add("ValueY11", typeof(double));
                this.Columns.Add("ValueY12", typeof(double));
                this.Columns.Add("ValueY13", typeof(double));
                this.Columns.Add("ValueY14", typeof(double));
                this.Columns.Add("ValueY15", typeof(double));
                this.Columns.Add("ValueY16", typeof(double));
                this.Columns.Add("ValueY17", typeof(double));
                this.Columns.Add("ValueY18", typeof(double));
                this.Columns.Add("ValueY19", typeof(double));
                this.Columns.Add("ValueY20", typeof(double));
                this.Columns.Add("ValueY21", typeof(double));
                this.Columns.Add("ValueY22", typeof(double));
                this.Columns.Add("ValueY23", typeof(double));
                this.Columns.Add("ValueY24", typeof(double));
                this.Columns.Add("ValueY25", typeof(double));
                this.Columns.Add("ValueY26", typeof(double));
                this.Columns.Add("ValueY27", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for SpectrumAmca, left to DataTable.
            /// </summary>
            protected SpectrumAmcaDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of SpectrumAmca typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new SpectrumAmcaDataTable(); }

            /// <summary>
            /// SpectrumAmcaRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(SpectrumAmcaRow); }

            /// <summary>
            /// NewRow on SpectrumAmca yields a SpectrumAmcaRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SpectrumAmcaRow(builder); }
        }

        /// <summary>
        /// Typed access to one SpectrumAmca row.
        /// </summary>
        public class SpectrumAmcaRow : BBDataRow
        {
            internal SpectrumAmcaRow(DataRowBuilder builder) : base(builder) { }

            public string SerieCode { get { return Get<string>("SerieCode"); } set { this["SerieCode"] = value; } }
            public string BaseName { get { return Get<string>("BaseName"); } set { this["BaseName"] = value; } }
            /// <summary>
            /// SoundType is a string column and reads null when DBNull.
            /// </summary>
            public string SoundType { get { return Get<string>("SoundType"); } set { this["SoundType"] = value; } }
            /// <summary>
            /// RPM is an int, reading 0 when DBNull, while Volume below is a double.
            /// </summary>
            public int RPM { get { return Get<int>("RPM"); } set { this["RPM"] = value; } }
            public double Volume { get { return Get<double>("Volume"); } set { this["Volume"] = value; } }
            /// <summary>
            /// ValueX01 to ValueX27 each read their own double column, 0 when DBNull.
            /// </summary>
            public double ValueX01 { get { return Get<double>("ValueX01"); } set { this["ValueX01"] = value; } }
            public double ValueX02 { get { return Get<double>("ValueX02"); } set { this["ValueX02"] = value; } }
            public double ValueX03 { get { return Get<double>("ValueX03"); } set { this["ValueX03"] = value; } }
            public double ValueX04 { get { return Get<double>("ValueX04"); } set { this["ValueX04"] = value; } }
            public double ValueX05 { get { return Get<double>("ValueX05"); } set { this["ValueX05"] = value; } }
            public double ValueX06 { get { return Get<double>("ValueX06"); } set { this["ValueX06"] = value; } }
            public double ValueX07 { get { return Get<double>("ValueX07"); } set { this["ValueX07"] = value; } }
            public double ValueX08 { get { return Get<double>("ValueX08"); } set { this["ValueX08"] = value; } }
            public double ValueX09 { get { return Get<double>("ValueX09"); } set { this["ValueX09"] = value; } }
            public double ValueX10 { get { return Get<double>("ValueX10"); } set { this["ValueX10"] = value; } }
            public double ValueX11 { get { return Get<double>("ValueX11"); } set { this["ValueX11"] = value; } }
            public double ValueX12 { get { return Get<double>("ValueX12"); } set { this["ValueX12"] = value; } }
            public double ValueX13 { get { return Get<double>("ValueX13"); } set { this["ValueX13"] = value; } }
            public double ValueX14 { get { return Get<double>("ValueX14"); } set { this["ValueX14"] = value; } }
            public double ValueX15 { get { return Get<double>("ValueX15"); } set { this["ValueX15"] = value; } }
            public double ValueX16 { get { return Get<double>("ValueX16"); } set { this["ValueX16"] = value; } }
            public double ValueX17 { get { return Get<double>("ValueX17"); } set { this["ValueX17"] = value; } }
            public double ValueX18 { get { return Get<double>("ValueX18"); } set { this["ValueX18"] = value; } }
            public double ValueX19 { get { return Get<double>("ValueX19"); } set { this["ValueX19"] = value; } }
            public double ValueX20 { get { return Get<double>("ValueX20"); } set { this["ValueX20"] = value; } }
            public double ValueX21 { get { return Get<double>("ValueX21"); } set { this["ValueX21"] = value; } }
            public double ValueX22 { get { return Get<double>("ValueX22"); } set { this["ValueX22"] = value; } }
            public double ValueX23 { get { return Get<double>("ValueX23"); } set { this["ValueX23"] = value; } }
            public double ValueX24 { get { return Get<double>("ValueX24"); } set { this["ValueX24"] = value; } }
            public double ValueX25 { get { return Get<double>("ValueX25"); } set { this["ValueX25"] = value; } }
            public double ValueX26 { get { return Get<double>("ValueX26"); } set { this["ValueX26"] = value; } }
            public double ValueX27 { get { return Get<double>("ValueX27"); } set { this["ValueX27"] = value; } }
            /// <summary>
            /// ValueY01 to ValueY27 mirror the X properties number for number, so ValueY01 goes
            /// with ValueX01.
            /// </summary>
            public double ValueY01 { get { return Get<double>("ValueY01"); } set { this["ValueY01"] = value; } }
            public double ValueY02 { get { return Get<double>("ValueY02"); } set { this["ValueY02"] = value; } }
            public double ValueY03 { get { return Get<double>("ValueY03"); } set { this["ValueY03"] = value; } }
            public double ValueY04 { get { return Get<double>("ValueY04"); } set { this["ValueY04"] = value; } }
            public double ValueY05 { get { return Get<double>("ValueY05"); } set { this["ValueY05"] = value; } }
            public double ValueY06 { get { return Get<double>("ValueY06"); } set { this["ValueY06"] = value; } }
            public double ValueY07 { get { return Get<double>("ValueY07"); } set { this["ValueY07"] = value; } }
            public double ValueY08 { get { return Get<double>("ValueY08"); } set { this["ValueY08"] = value; } }
            public double ValueY09 { get { return Get<double>("ValueY09"); } set { this["ValueY09"] = value; } }
            public double ValueY10 { get { return Get<double>("ValueY10"); } set { this["ValueY10"] = value; } }
            public double ValueY11 { get { return Get<double>("ValueY11"); } set { this["ValueY11"] = value; } }
            public double ValueY12 { get { return Get<double>("ValueY12"); } set { this["ValueY12"] = value; } }
            public double ValueY13 { get { return Get<double>("ValueY13"); } set { this["ValueY13"] = value; } }
            public double ValueY14 { get { return Get<double>("ValueY14"); } set { this["ValueY14"] = value; } }
            public double ValueY15 { get { return Get<double>("ValueY15"); } set { this["ValueY15"] = value; } }
            public double ValueY16 { get { return Get<double>("ValueY16"); } set { this["ValueY16"] = value; } }
            public double ValueY17 { get { return Get<double>("ValueY17"); } set { this["ValueY17"] = value; } }
            public double ValueY18 { get { return Get<double>("ValueY18"); } set { this["ValueY18"] = value; } }
            public double ValueY19 { get { return Get<double>("ValueY19"); } set { this["ValueY19"] = value; } }
            public double ValueY20 { get { return Get<double>("ValueY20"); } set { this["ValueY20"] = value; } }
            public double ValueY21 { get { return Get<double>("ValueY21"); } set { this["ValueY21"] = value; } }
            public double ValueY22 { get { return Get<double>("ValueY22"); } set { this["ValueY22"] = value; } }
            public double ValueY23 { get { return Get<double>("ValueY23"); } set { this["ValueY23"] = value; } }
            public double ValueY24 { get { return Get<double>("ValueY24"); } set { this["ValueY24"] = value; } }
            public double ValueY25 { get { return Get<double>("ValueY25"); } set { this["ValueY25"] = value; } }
            public double ValueY26 { get { return Get<double>("ValueY26"); } set { this["ValueY26"] = value; } }
            public double ValueY27 { get { return Get<double>("ValueY27"); } set { this["ValueY27"] = value; } }
        }

        /// <summary>
        /// Typed table for Transmission: three strings and nine doubles.
        /// </summary>
        [Serializable]
        public class TransmissionDataTable : TypedTableBase<TransmissionRow>
        {
            /// <summary>
            /// Declares FanCode, Type, InteraxisCode, MeasureA to MeasureD, ShaftWeight, FanWeight,
            /// DynamicCharge, BearingCoefficient and ShaftDiameter in this order.
            /// </summary>
            public TransmissionDataTable()
            {
                this.TableName = "Transmission";
                this.Columns.Add("FanCode", typeof(string));
                this.Columns.Add("Type", typeof(string));
                this.Columns.Add("InteraxisCode", typeof(string));
                this.Columns.Add("MeasureA", typeof(double));
                this.Columns.Add("MeasureB", typeof(double));
                this.Columns.Add("MeasureC", typeof(double));
                this.Columns.Add("MeasureD", typeof(double));
                this.Columns.Add("ShaftWeight", typeof(double));
                this.Columns.Add("FanWeight", typeof(double));
                this.Columns.Add("DynamicCharge", typeof(double));
                this.Columns.Add("BearingCoefficient", typeof(double));
                this.Columns.Add("ShaftDiameter", typeof(double));
            }

            /// <summary>
            /// Serialization constructor for Transmission, left to DataTable.
            /// </summary>
            protected TransmissionDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// Keeps copies of Transmission typed.
            /// </summary>
            protected override DataTable CreateInstance() { return new TransmissionDataTable(); }

            /// <summary>
            /// TransmissionRow is the row class for this table's arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(TransmissionRow); }

            /// <summary>
            /// NewRow on Transmission yields a TransmissionRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TransmissionRow(builder); }
        }

        /// <summary>
        /// Typed access to one Transmission row, the last of the nineteen row classes.
        /// </summary>
        public class TransmissionRow : BBDataRow
        {
            internal TransmissionRow(DataRowBuilder builder) : base(builder) { }

            public string FanCode { get { return Get<string>("FanCode"); } set { this["FanCode"] = value; } }
            public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
            /// <summary>
            /// InteraxisCode reads null when DBNull.
            /// </summary>
            public string InteraxisCode { get { return Get<string>("InteraxisCode"); } set { this["InteraxisCode"] = value; } }
            /// <summary>
            /// MeasureA to MeasureD are four double columns, each 0 when DBNull.
            /// </summary>
            public double MeasureA { get { return Get<double>("MeasureA"); } set { this["MeasureA"] = value; } }
            public double MeasureB { get { return Get<double>("MeasureB"); } set { this["MeasureB"] = value; } }
            public double MeasureC { get { return Get<double>("MeasureC"); } set { this["MeasureC"] = value; } }
            public double MeasureD { get { return Get<double>("MeasureD"); } set { this["MeasureD"] = value; } }
            public double ShaftWeight { get { return Get<double>("ShaftWeight"); } set { this["ShaftWeight"] = value; } }
            public double FanWeight { get { return Get<double>("FanWeight"); } set { this["FanWeight"] = value; } }
            public double DynamicCharge { get { return Get<double>("DynamicCharge"); } set { this["DynamicCharge"] = value; } }
            public double BearingCoefficient { get { return Get<double>("BearingCoefficient"); } set { this["BearingCoefficient"] = value; } }
            /// <summary>
            /// ShaftDiameter is a double here, as in Motor, so both are read with
            /// Get&lt;double&gt;.
            /// </summary>
            public double ShaftDiameter { get { return Get<double>("ShaftDiameter"); } set { this["ShaftDiameter"] = value; } }
        }
    }
}
