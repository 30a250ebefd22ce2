/*
 * Bundles a timestamp, a BBDataSet and a version string into one serializable value.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlTypes;

namespace BlackBox4Library
{
	[Serializable]
	internal struct RepositoryInfo
	{
		public DateTime Timestamp;
		public BBDataSet Data;
		public string Version;

	}

}
