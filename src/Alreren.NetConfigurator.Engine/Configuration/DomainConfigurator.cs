using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Alreren.NetConfigurator.Common;
using Alreren.NetConfigurator.Extensions;
using Alreren.NetConfigurator.Model;

namespace Alreren.NetConfigurator.Engine.Configuration
{
	/// <summary>
	/// Define un configurador del Dominio
	/// </summary>
	[Obfuscation(Exclude = true, ApplyToMembers = false)]
	class DomainConfigurator : IConfiguration, IAggregateRoot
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
			var document = XDocument.Load(filePath);
			var result = ChangeDomain(document, settings);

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

		/// <summary>
		/// Any missing piece, such as no forms authentication or no domain or defaultUrl attribute,
		/// throws and turns into a false result without saving.
		/// </summary>
		private bool ChangeDomain(XDocument document, List<ConfigurationSetting> settings)
		{
			bool result = true;

			try
			{
				var element = document.Descendants("authentication")
					.Where(e =>
					{
						var mode = e.Attribute("mode");
						// The mode comparison is case-insensitive, so "Forms" and "FORMS" also
						// match.
						return mode != null && mode.Value.ToLower() == "forms";
					})
					.Elements("forms")
					.FirstOrDefault();

				var domain = GetDomain(settings);
				// defaultUrl is rewritten with the same domain that is written to the domain
				// attribute, so both stay consistent.
				var defaultUrl = element.Attribute("defaultUrl").Value.ReplaceDomain(domain);

				element.Attribute("domain").SetValue(domain);
				element.Attribute("defaultUrl").SetValue(defaultUrl);
			}
			catch
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Only the first setting is used as the domain; an empty list gives an empty string, which
		/// is then written as the domain.
		/// </summary>
		private string GetDomain(List<ConfigurationSetting> settings)
		{
			try
			{
				return settings[0].Value;
			}
			catch
			{
				return string.Empty;
			}
		}

		#endregion

	}
}
