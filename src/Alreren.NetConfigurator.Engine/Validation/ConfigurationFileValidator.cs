/*
 * Checks the applications file and the configurations file against their schema sets and returns
 * one validation result per file, applications first. Each file is loaded and validated in its own
 * try block, so a missing, malformed or invalid applications file still lets the configurations
 * file be checked. Both results carry a configuration file built from the executable path. An
 * error outside those blocks replaces everything with a single invalid result. Reset has no state
 * to clear.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Linq;
using System.Xml.Schema;
using Alreren.NetConfigurator.Common;
using Alreren.NetConfigurator.Globalization;
using Alreren.NetConfigurator.Model;

namespace Alreren.NetConfigurator.Engine.Validation
{
	/// <summary>
	/// Define un validador de aplicaciones y configuraciones
	/// </summary>
	public class ConfigurationFileValidator : IValidation<ConfigurationFile>, IAggregateRoot
	{
		#region Public methods
		/// <summary>
		/// Realiza la validación de los archivos de aplicaciones y de configuraciones
		/// </summary>
		/// <returns>La lista de <see cref="ResultValidation{ConfigurationFile}"/> con el resultado de la validación</returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public List<ResultValidation<ConfigurationFile>> Validate()
		{
			var result = new List<ResultValidation<ConfigurationFile>>();

			try
			{
				// These path reads sit outside the per-file blocks, so a failure here goes to the
				// outer catch and no per-file result is produced.
				string applicationsFilePath = ConfigurationHelper.ApplicationsFilePath;
				string configurationsFilePath = ConfigurationHelper.ConfigurationsFilePath;

				try
				{
					string validationMessage = string.Empty;
					bool isValid = true;

					var doc = XDocument.Load(applicationsFilePath);
					// The handler runs once per schema error; each call overwrites the message, so
					// only the last error is reported, while isValid stays false after the first.
					doc.Validate(ConfigurationHelper.GetApplicationsSchemaSet(), (o, e) =>
					{
						validationMessage = e.Message;
						isValid = false;
					});

					result.Add(new ResultValidation<ConfigurationFile>(ConfigurationHelper.ApplicationsFileName, ConfigurationFile.Create(ConfigurationHelper.ExecutablePath), isValid, validationMessage));
				}
                catch (FileNotFoundException)
                {
                    // A missing file gets a localized message naming the path instead of the
                    // exception text.
                    result.Add(new ResultValidation<ConfigurationFile>(ConfigurationHelper.ApplicationsFileName, ConfigurationFile.Create(ConfigurationHelper.ExecutablePath), false, Labeler.Get.FileNotFound(applicationsFilePath).ToString()));
                }
				catch (System.Exception e)
				{
                    // Any other load or validation failure, such as malformed XML, is reported
                    // with the exception's own message.
                    result.Add(new ResultValidation<ConfigurationFile>(ConfigurationHelper.ApplicationsFileName, ConfigurationFile.Create(ConfigurationHelper.ExecutablePath), false, e.Message));
				}

                // Same steps as the applications file, with the configurations schema set.
                try
				{
					string validationMessage = string.Empty;
					bool isValid = true;

					var doc = XDocument.Load(configurationsFilePath);
					doc.Validate(ConfigurationHelper.GetConfigurationsSchemaSet(), (object o, ValidationEventArgs e) =>
					{
						validationMessage = e.Message;
						isValid = false;
					});

					result.Add(new ResultValidation<ConfigurationFile>(ConfigurationHelper.ConfigurationsFileName, ConfigurationFile.Create(ConfigurationHelper.ExecutablePath), isValid, validationMessage));
				}
				catch (FileNotFoundException)
				{
                    result.Add(new ResultValidation<ConfigurationFile>(ConfigurationHelper.ConfigurationsFileName, ConfigurationFile.Create(ConfigurationHelper.ExecutablePath), false, Labeler.Get.FileNotFound(configurationsFilePath).ToString()));
				}
				catch (System.Exception e)
				{
                    result.Add(new ResultValidation<ConfigurationFile>(ConfigurationHelper.ConfigurationsFileName, ConfigurationFile.Create(ConfigurationHelper.ExecutablePath), false, e.Message));
				}

			}
			catch (System.Exception e)
			{
				// Reached when reading the paths fails or a catch block itself throws; results
				// already added are dropped.
				return new List<ResultValidation<ConfigurationFile>>
				       	{
				       		new InvalidResultValidation<ConfigurationFile>(ConfigurationFile.Create(ConfigurationHelper.ExecutablePath), e.Message)
				       	};
			}

			return result;
		}

		/// <summary>
		/// Ejecuta las acciones de reseteo respecto al estado del agregado
		/// </summary>
		public void Reset()
		{
		}

		#endregion
	}
}
