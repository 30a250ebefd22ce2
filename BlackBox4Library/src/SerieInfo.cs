using BlackBox4Library;

/// <summary>
/// Read-only description of a fan series.
/// </summary>
internal sealed class SerieInfo : ISerie
{
	#region Fields

	private string code;
	private int application;
	private int certificate;
	private string description;
	private string instalLab;
	private int inletType;
	private int atexCategory;
	private bool aisiAllowed;

	#endregion

	private SerieInfo()
	{
	}

	#region Properties

	public int Application
	{
		get { return application; }
	}

	public int Certificate
	{
		get { return certificate; }
	}

	public string Code
	{
		get { return code; }
	}

	public string Description
	{
		get { return description; }
	}

	public int InletType
	{
		get { return inletType; }
	}

	public string InstalLab
	{
		get { return instalLab; }
	}

	public int AtexCategory
	{
		get { return atexCategory; }
	}

	public bool AisiAllowed
	{
		get { return aisiAllowed; }
	}

	#endregion

	/// <summary>
	/// Creates a series description from the specified row.
	/// </summary>
	/// <param name="row">Row of the series table.</param>
	/// <returns>Returns the series description.</returns>
	public static ISerie Create(BBDataSet.SerieRow row)
	{
		// Values are copied once from the row, so later changes to the DataSet do not show up in
		// this instance.
		return new SerieInfo
		{
			code = row.Code,
			description = row.Description,
			application = row.Application,
			certificate = row.Certificate,
			inletType = row.InletType,
			instalLab = row.InstallLab,
			atexCategory = row.AtexCategory,
			aisiAllowed = row.AisiAllowed
		};
	}
}
