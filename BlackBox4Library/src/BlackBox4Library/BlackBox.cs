/*
 * Exposes a COM-visible front end over one in-memory dataset that Init loads from a binary file.
 * Every query method passes that dataset by reference to a static service and returns the
 * service's typed response. Init must run first for the data-backed queries, because the
 * constructor only creates an empty BBDataSet; GetDensity and GetFei never receive the dataset. No
 * query lets an exception escape: each one catches everything, writes it to the logger when Init
 * set one up, and returns a response built from the exception. Init also hooks assembly resolution
 * for the current AppDomain, and Dispose unhooks it and releases the dataset.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;

namespace BlackBox4Library
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only the members of the implemented
    /// interfaces, so a new public method is reachable from COM only if it is also declared on
    /// IBlackBox.
    /// </summary>
    [
        ComVisible(true),
        ClassInterface(ClassInterfaceType.None)
    ]
    public sealed class BlackBox : IBlackBox, IDisposable
    {
        /// <summary>
        /// Shared by every query and passed by ref, so any service may replace the instance this
        /// object holds. It starts as an empty set and is swapped for the file's data only when
        /// Init's import succeeds.
        /// </summary>
        private BBDataSet _data;
        /// <summary>
        /// Null until Init succeeds with a non-empty log path, and reset to null by a successful
        /// Init without one; every catch block checks it before writing.
        /// </summary>
        private ILogger _logger;

        /// <summary>
        /// Gives _data a non-null value, so queries made before Init run against an empty set
        /// rather than a null reference.
        /// </summary>
        public BlackBox()
        {
            this._data = new BBDataSet();
        }

        /// <summary>
        /// Resolves a requested assembly only by exact full-name match against assemblies already
        /// loaded into the current AppDomain. For example, a request that differs from a loaded
        /// assembly only in version is not matched.
        /// </summary>
        private Assembly OnReferencedAssemblyRequested(object sender, ResolveEventArgs args)
        {
            Assembly result = null;
            // The scan stops at the first match; if nothing matches, null tells the runtime this
            // handler could not supply the assembly, and the load fails as it would without the
            // handler.
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (args.Name == a.FullName)
                {
                    result = a;
                    break;
                }
            }
            return result;
        }

        #region Providers

        // Init
        public InitResponse Init(string dbSourcePath, string logDestinationPath)
        {
            // Removing before adding keeps a single subscription when Init is called more than
            // once. A new delegate over the same method and instance compares equal, so the
            // removal finds the earlier one, and on the first call it simply does nothing.
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(OnReferencedAssemblyRequested);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnReferencedAssemblyRequested);
            // Checked before any logging setup, so a missing file returns DatabaseNotFound and
            // leaves the previous data and logger as they were.
            if (File.Exists(dbSourcePath) == false)
            {
                return new InitResponse(ErrorCode.DatabaseNotFound);
            }
            try
            {
                if (!string.IsNullOrEmpty(logDestinationPath))
                {
                    // Constructing FileInfo only validates the path string; nothing is created or
                    // opened. An exception here, for example from illegal path characters, becomes
                    // InvalidLogFile.
                    new FileInfo(logDestinationPath);
                }
            }
            catch
            {
                return new InitResponse(ErrorCode.InvalidLogFile);
            }

            RepositoryInfo repositoryInfo;
            try
            {
                // If the import throws, the assignment below never runs, so _data keeps its
                // earlier contents.
                repositoryInfo = BinarySerialization.ImportFromBinary(dbSourcePath);
                this._data = repositoryInfo.Data;
            }
            catch (Exception ex)
            {
                // Import failures come back as an InitResponse wrapping the exception, not as one
                // of the error codes used by the two checks above.
                return new InitResponse(ex);
            }

            // Logging is set up only after the data has loaded, so a failed Init never changes the
            // logger.
            if (!string.IsNullOrEmpty(logDestinationPath))
            {
                // Called on the type, not on this instance, so the log path is given to the
                // factory as a whole.
                LoggerFactory.Init(logDestinationPath);
                this._logger = LoggerFactory.GetLogger("BlackBox4");
            }
            else
            {
                // A successful Init without a log path turns logging off, even if an earlier call
                // had enabled it.
                this._logger = null;
            }
            // On success the response carries the version read from the file.
            return new InitResponse(repositoryInfo.Version);
        }

        /// <summary>
        /// Every query below follows this pattern: delegate to a static service with _data by
        /// reference, and on any exception log it when possible and return a response wrapping it.
        /// COM callers therefore check HasErrors instead of catching.
        /// </summary>
        public GetMotorsResponse GetMotors(ref GetMotorsArgs args)
        {
            try
            {
                return MotorSelection.GetMotors(ref _data, args);
            }
            catch (Exception ex)
            {
                // The null check is needed because _logger stays null when Init never ran or got
                // no log path; the exception is returned in either case.
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetMotorsResponse(ex);
            }
        }

        /// <summary>
        /// Overload without arguments; it calls the MotorSelection.GetMotors overload that takes
        /// only the dataset.
        /// </summary>
        public GetMotorsResponse GetMotors()
        {
            try
            {
                return MotorSelection.GetMotors(ref _data);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetMotorsResponse(ex);
            }
        }

        /// <summary>
        /// The motorBrand string is passed through without checks here.
        /// </summary>
        public GetMotorsResponse GetMotorsData(string motorBrand)
        {
            try
            {
                return MotorSelection.GetMotorsData(ref _data, motorBrand);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetMotorsResponse(ex);
            }
        }

        /// <summary>
        /// The only reason the response type differs from the GetMotors calls is that it is
        /// GetAvailableMotorsResponse; the error path wraps the exception the same way.
        /// </summary>
        public GetAvailableMotorsResponse GetAvailableMotors()
        {
            try
            {
                return MotorSelection.GetAvailableMotors(ref _data);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetAvailableMotorsResponse(ex);
            }
        }

        public GetFanCometerDataResponse GetFanCometerData(ref GetFanCometerDataArgs args)
        {
            try
            {
                return FanCometer.GetFanCometerData(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetFanCometerDataResponse(ex);
            }
        }

        public GetDrawingResponse GetDrawing(ref GetDrawingArgs args)
        {
            try
            {
                return DrawingService.GetDrawing(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetDrawingResponse(ex);
            }
        }

        public GetDrawingCatalogueResponse GetDrawingCatalogue(ref GetDrawingArgs args)
        {
            try
            {
                return DrawingCatalogueService.GetDrawingCatalogue(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetDrawingCatalogueResponse(ex);
            }
        }

        public GetERPResponse GetERP(ref GetERPArgs args)
        {
            try
            {
                return FanErpCalculator.GetERP(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetERPResponse(ex);
            }
        }

        public GetEffectivePerformanceResponse GetEffectivePerformance(ref GetEffectivePerformanceArgs args)
        {
            try
            {
                return PerformanceCalculator.GetEffectivePerformance(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetEffectivePerformanceResponse(ex);
            }
        }

        public GetEffectiveSoundsResponse GetEffectiveSounds(ref GetEffectiveSoundsArgs args)
        {
            try
            {
                return SoundCalculator.GetEffectiveSounds(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetEffectiveSoundsResponse(ex);
            }
        }

        public GetTransmissionsResponse GetTransmissions(ref GetTransmissionsArgs args)
        {
            try
            {
                return TransmissionCalculator.GetTransmissions(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetTransmissionsResponse(ex);
            }
        }

        /// <summary>
        /// Same method name as the overload above. Which TransmissionCalculator overload runs
        /// depends only on whether the caller passes GetTransmissionsArgs or
        /// GetTransmissionsCustomArgs; both return GetTransmissionsResponse.
        /// </summary>
        public GetTransmissionsResponse GetTransmissions(ref GetTransmissionsCustomArgs args)
        {
            try
            {
                return TransmissionCalculator.GetTransmissions(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetTransmissionsResponse(ex);
            }
        }

        // Motori

        public GetInverterDataResponse GetInverterData(ref GetInverterDataArgs args)
        {
            try
            {
                return InverterCalculator.GetInverterData(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetInverterDataResponse(ex);
            }
        }

        /// <summary>
        /// Looks a motor up by motorCode but returns the same response type as GetProposedMotor, so
        /// callers read both results the same way.
        /// </summary>
        public GetProposedMotorResponse GetMotorData(string motorCode)
        {
            try
            {
                return ProposedMotorService.GetMotorData(ref _data, motorCode);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetProposedMotorResponse(ex);
            }
        }

        public GetProposedMotorResponse GetProposedMotor(ref GetProposedMotorArgs args)
        {
            try
            {
                return ProposedMotorService.GetProposedMotor(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetProposedMotorResponse(ex);
            }
        }


        // Grafici

        public GetGraphDataSoundResponse GetGraphDataSound(ref GetGraphDataSoundArgs args)
        {
            try
            {
                return GraphDataSoundQuery.GetGraphDataSound(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetGraphDataSoundResponse(ex);
            }
        }

        public GetGraphDataInstabResponse GetGraphDataInstab(ref GetGraphDataInstabArgs args)
        {
            try
            {
                return InstabilityCurveBuilder.GetGraphDataInstab(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetGraphDataInstabResponse(ex);
            }
        }

        public GetGraphDataAreaResponse GetGraphDataArea(ref GetGraphDataAreaArgs args)
        {
            try
            {
                return AreaGraphBuilder.GetGraphDataArea(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetGraphDataAreaResponse(ex);
            }
        }

        public GetGraphDataPowerResponse GetGraphDataPower(ref GetGraphDataPowerArgs args)
        {
            try
            {
                return PowerGraphBuilder.GetGraphDataPower(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetGraphDataPowerResponse(ex);
            }
        }

        public GetGraphDataRPMResponse GetGraphDataRPM(ref GetGraphDataRPMArgs args)
        {
            try
            {
                return FanGraphCalculator.GetGraphDataRPM(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetGraphDataRPMResponse(ex);
            }
        }

        public GetGraphDataEtaResponse GetGraphDataEta(ref GetGraphDataEtaArgs args)
        {
            try
            {
                return EtaGraphBuilder.GetGraphDataEta(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetGraphDataEtaResponse(ex);
            }
        }

        public GetGraphDataReductionResponse GetGraphDataReduction(ref GetGraphDataReductionArgs args)
        {
            try
            {
                return ReductionGraphBuilder.GetGraphDataReduction(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetGraphDataReductionResponse(ex);
            }
        }

        public GetFansResponse GetFans(ref GetFansArgs args)
        {
            try
            {
                return FanCalculator.GetFans(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetFansResponse(ex);
            }
        }

        public GetSeriesResponse GetSeries()
        {
            try
            {
                return SeriesQuery.GetSeries(ref _data);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetSeriesResponse(ex);
            }
        }

        public GetInteraxDataResponse GetInteraxData(ref GetInteraxDataArgs args)
        {
            try
            {
                return InteraxQuery.GetInteraxData(ref _data, args);
            }
            catch (System.Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetInteraxDataResponse(ex);
            }
        }

        public GetSFPResponse GetSFPData(ref GetSFPArgs args)
        {
            try
            {
                return SfpCalculator.GetSFP(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetSFPResponse(ex);
            }
        }

        public GetStackableDataResponse GetStackableData(ref GetStackableDataArgs args)
        {
            try
            {
                return StackableSoundCalculator.GetStackableData(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetStackableDataResponse(ex);
            }
        }

        public GetCatalogueFanListResponse GetCatalogueFanList(string serieCode)
        {
            try
            {
                // The public name GetCatalogueFanList maps to FanCatalogue.GetCatalogueFanData.
                return FanCatalogue.GetCatalogueFanData(ref _data, serieCode);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetCatalogueFanListResponse(ex);
            }
        }

        public GetConfigurationDataResponse GetConfigurationData(string fanCode)
        {
            try
            {
                return ConfigurationDataService.GetConfigurationData(ref _data, fanCode);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetConfigurationDataResponse(ex);
            }
        }

        public GetFanWallDataResponse GetFanWallData(ref GetFanWallDataArgs args)
        {
            try
            {
                return FanWallCalculator.GetFanWall(ref _data, args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetFanWallDataResponse(ex);
            }
        }

        /// <summary>
        /// Unlike the other queries, this one passes only args and not _data, so its result does
        /// not depend on the loaded dataset and needs no prior Init.
        /// </summary>
        public GetDensityResponse GetDensity(ref GetDensityArgs args)
        {
            try
            {
                return DensityCalculator.GetDensity(args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetDensityResponse(ex);
            }
        }

        public GetFeiResponse GetFei(ref GetFeiArgs args)
        {
            try
            {
                // Like GetDensity, this receives only args and never the dataset.
                return FeiCalculator.GetFei(args);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetFeiResponse(ex);
            }
        }
        public GetCatalogueExtensionResponse GetCatalogueExtension(string FanCode, string Password)
        {
            try
            {
                // FanCode and Password are passed through without checks here.
                return CatalogueExtensionService.GetCatalogueExtension(ref _data, FanCode, Password);
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.WriteError(ex);
                }
                return new GetCatalogueExtensionResponse(ex);
            }
        }

        /// <summary>
        /// Writes a static field in Constants, so the setting applies to every BlackBox instance in
        /// the process and stays until it is set again.
        /// </summary>
        public void SetMotorUSA(bool value)
        {
            Constants.MotorUSA = value;
        }
        public void SetMotorBond(string value)
        {
            // The comparison is exact and case-sensitive: only BondOFF turns the flag off, and
            // BondON or any other text turns it on. For example, bondoff leaves MotorBond true. A
            // null value throws at the Equals call, outside any try block.
            if (value.Equals("BondON")) Constants.MotorBond = true;
            else if (value.Equals("BondOFF")) Constants.MotorBond = false;
            else Constants.MotorBond = true; //default
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Unhooks the resolve handler that Init added (a removal with no matching subscription
        /// does nothing) and disposes the dataset. _data is not cleared, so it keeps pointing at
        /// the disposed set.
        /// </summary>
        public void Dispose()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(OnReferencedAssemblyRequested);
            if (this._data != null)
            {
                this._data.Dispose();
            }

        }
        #endregion
    }
}
