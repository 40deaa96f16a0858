using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Alreren.NetConfigurator.Common;
using Alreren.NetConfigurator.Extensions;
using Alreren.NetConfigurator.IoC;
using Alreren.NetConfigurator.Model;
using Alreren.NetConfigurator.Globalization;
using Alreren.NetConfigurator.Exceptions;

namespace Alreren.NetConfigurator.Engine
{
	/// <summary>
	/// Define los métodos estáticos que permiten realizar la confirugracion de las aplicaciones de forma masiva
	/// </summary>
	public class CompositionManager
	{

		#region Properties

		private readonly bool _backup;

		private readonly Dictionary<string, IComposition> _composers;

		private readonly string _rootPath;

		#endregion

		#region C-Tor

		/// <summary>
		/// Inicializa una nueva instancia de la clase Alreren.NetConfigurator.Engine.CompositionManager
		/// </summary>        
		/// <param name="rootPath">La ruta base de los archivos de configuracion</param>
		/// <param name="backup">Determina si existe copia de seguridad del archivo de configuraciones</param>
		private CompositionManager(string rootPath, bool backup)
		{
			// Every registered composer is reset when a manager is built, so state left by an
			// earlier run does not carry into this one.
			_composers = Container.Resolve<IComposition>();

			foreach (var composition in _composers)
			{
				((IAggregateRoot)composition.Value).Reset();
			}

			_rootPath = rootPath;
			_backup = backup;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Configura una instancia de la clase Alreren.NetConfigurator.Engine.CompositionManager
		/// </summary>        
		/// <param name="rootPath">La ruta base de los archivos de configuracion</param>
		/// <param name="backup">Determina si existe copia de seguridad del archivo de configuraciones</param>
		/// <returns>Las instancia de la clase Alreren.NetConfigurator.Engine.CompositionManager cargada</returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static CompositionManager Setup(string rootPath, bool backup)
		{
			return new CompositionManager(rootPath, backup);

		}

		/// <summary>
		/// Configura todas las aplicaciones definidas en el archivo de aplicaciones
		/// </summary>        
		/// <returns>Los resultados de la configuracion</returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public IEnumerable<ResultConfiguration> Compose()
		{
			var results = new List<ResultConfiguration>();
			IDictionary<Application, List<string>> applicationSettings = ConfigurationHelper.GetApplicationSettings();
			IDictionary<string, List<ConfigurationSetting>> configurationSettings = ConfigurationHelper.GetConfigurationSettings();

			// The backup is taken before any application file is touched; if the copy throws,
			// Compose fails before any results are collected.
			if (_backup)
			{
				ConfigurationHelper.CopyConfigurationsFile();
			}
			
			foreach (var grupo in applicationSettings)
			{
				foreach (var configuration in grupo.Value)
				{
					// A setting named for an application but absent from the configurations file
					// is skipped silently and yields no result entry.
					if (configurationSettings.ContainsKey(configuration))
					{
						var settings = configurationSettings[configuration];

						bool resultCompose = true;
						string errorMessage = string.Empty;

						try
						{
							// The lookup key is the setting name capitalized and then generalized,
							// so it must match the key under which the composer was registered.
							string configurationKey = ConfigurationExtensions.Generalize(configuration.Capitalize());
							IComposition composition;
							_composers.TryGetValue(configurationKey, out composition);

							if (composition == null)
							{
								throw new UnknownComposerException(configurationKey);
							}

							var modelNetConfig = new NetConfig
							                     	{
							                     		ConfigurationID = configuration,
							                     		ApplicationName = grupo.Key.ID,
							                     		ConfigurationFileReferencePath =
							                     			ConfigurationHelper.GetConfigurationFileReferencePath(_rootPath, grupo.Key),
							                     		ConfigurationSettings = settings,

							                     	};

							resultCompose = composition.Compose(modelNetConfig);
						}
						catch (CompositionPartiallyPerformedException e)
						{
							resultCompose = true;
							errorMessage = e.Message;
						}
						catch (System.Exception error)
						{
							resultCompose = false;
							errorMessage = error.Message;
						}
						finally
						{
							// One result is added per application and setting, whether composing
							// succeeded, partly succeeded or threw; the message form is used only
							// when there is a message.
							results.Add(string.IsNullOrEmpty(errorMessage)
							            	? new ResultConfiguration(grupo.Key.ID, configuration, resultCompose)
							            	: new ResultConfiguration(grupo.Key.ID, configuration, resultCompose, errorMessage));
						}
					}
				}
			}
			return results;
		}

		#endregion

	}
}
