using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Alreren.NetConfigurator.Common;
using Alreren.NetConfigurator.Model;

namespace Alreren.NetConfigurator.Engine.Configuration
{
	/// <summary>
	/// Define un configurador de las conexiones a base de datos
	/// </summary>
	[Obfuscation(Exclude = true, ApplyToMembers = false)]
	class DbConfigurator : IConfiguration, IAggregateRoot
	{
		#region Public methods

		/// <summary>
		/// Configura un fichero específico a partir de las configuraciones indicadas
		/// </summary>
		/// <param name="filePath">La ruta del fichero que se desea configurar</param>
		/// <param name="settings">La lista de configuraciones que se desean aplicar indicadas en colección; algunas de ellas pueden ser o no requeridas</param>            
		/// <returns>El estado de la configuración</returns>        
		public bool Configure(string filePath, List<ConfigurationSetting> settings)
		{
			// The file is saved only when every connection string was applied without error, so a
			// failed run leaves it unchanged on disk.
			var document = XDocument.Load(filePath);
			bool result = ChangeConnectionString(document, settings);

			if (result)
			{
				document.Save(filePath);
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

		#region Private methods

		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Xml.Linq.XAttribute.SetValue(System.Object)")]
		private static bool ChangeConnectionString(XDocument document, IEnumerable<ConfigurationSetting> settings)
		{
			bool result = true;

			try
			{
				// Only add elements under connectionStrings are searched; the query runs again for
				// each setting.
				var elements = document.Descendants("connectionStrings").Elements("add");

				foreach (var setting in settings)
				{
					// Names are compared case-sensitively and the first match wins; an add without
					// a name attribute throws and fails the whole file.
					XElement element = (from e in elements
					                    where (e.Attribute("name").Value == setting.Key)
					                    select e).FirstOrDefault();

					// Settings with no matching entry are ignored, so extra keys do not cause a
					// failure.
					if (element != null)
					{
						element.Attribute("connectionString").SetValue(setting.Value);
					}
				}
			}
			catch
			{
				result = false;
			}
			return result;
		}

		#endregion
	}
}
