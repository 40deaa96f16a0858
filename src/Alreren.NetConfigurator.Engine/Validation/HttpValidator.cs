/*
 * Checks that every HTTP address in each application's configuration file answers a live request.
 * Validate rejects an empty root path, and GetResultValidation finds each application's first
 * configuration file under that path and collects the attributes and value elements that start
 * with http. CheckUri requests each address and appends one result per address. Failures are
 * contained per application, so a missing or unreadable file yields one invalid entry while the
 * other applications are still checked.
 */
namespace Alreren.NetConfigurator.Engine.Validation
{	
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Xml.Linq;
    using Common;
    using Exceptions;
    using Globalization;
    using Model;

    public class HttpValidator : IValidation<ConfigurationUrl>
    {
        private readonly string _rootPath;

        public HttpValidator(string rootPath)
        {
            _rootPath = rootPath;
        }

        public List<ResultValidation<ConfigurationUrl>> Validate()
        {
            // With no root path, the list holds a single invalid result for an unknown URL and no
            // request is made.
            if (string.IsNullOrEmpty(_rootPath))
                return new List<ResultValidation<ConfigurationUrl>>() { new InvalidResultValidation<ConfigurationUrl>(ConfigurationUrl.CreateUnknownUrl(), Labeler.Get.BasePathNotSpecified.ToString()) };
            
            return GetResultValidation(_rootPath);
        }

        public void Reset()
        {
        }

        private List<ResultValidation<ConfigurationUrl>> GetResultValidation(string rootPath)
        {
            try
            {
                //primeiro passo: load nas aplicações e nos arquivos referentes
                List<ResultValidation<ConfigurationUrl>> result = new List<ResultValidation<ConfigurationUrl>>();

                var applicationSettings = ConfigurationHelper.GetApplicationSettings();

                //segundo passo: obter todos os arquivos de configuração para a aplicação especifica
                foreach (var valuePair in applicationSettings)
                {
                    //localizar todos os arquivos especificados dentro do diretório atual e subdiretórios
                    var configurationFileNames = ConfigurationHelper.GetFilesRecursively(rootPath, valuePair.Key);

                    // Any exception inside this block, including finding no file, adds one invalid
                    // result for this application with the exception message; results already
                    // added for its earlier addresses stay in the list.
                    try
                    {
                        if (configurationFileNames.Count <= 0)
                            throw new FileNotFoundException(ConfigurationHelper.ConfigurationFileName(valuePair.Key), rootPath, valuePair.Key.ID);

                        //considera apenas o primeiro arquivo
                        var fileName = configurationFileNames[0];

                        XDocument document = XDocument.Load(fileName);

                        var webRefs = document.Elements().Descendants().Attributes()
                                              .Where(e => e.Value.StartsWith("http"));

                        foreach (var webRef in webRefs)
                        {
                            CheckUri(valuePair, result, webRef.Value);
                        }

                        var valueElements = document.Elements().Descendants().Where(e => e.Name == "value" 
                                                        && e.Value.StartsWith("http"));

                        foreach (var element in valueElements)
                        {
                            CheckUri(valuePair, result, element.Value);
                        }
                    }
                    catch (Exception ex)
                    {
                        result.Add(new ResultValidation<ConfigurationUrl>(valuePair.Key.ID, ConfigurationUrl.CreateUnknownUrl(), false, ex.Message));
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // A failure outside the per-application block, such as reading the application
                // settings, discards any collected results and returns a single invalid one.
                return new List<ResultValidation<ConfigurationUrl>>() { new InvalidResultValidation<ConfigurationUrl>(ConfigurationUrl.CreateUnknownUrl(), ex.Message) };
            }
        }

        private static void CheckUri(KeyValuePair<Application, List<string>> valuePair, List<ResultValidation<ConfigurationUrl>> result, string uri) 
        {
            HttpWebResponse response = null;
            try
            {
                // Each address gets one blocking request with no proxy and no kept-alive
                // connection, and an address that appears twice is requested twice.
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.Proxy = null;
                request.KeepAlive = false;
                response = (HttpWebResponse)request.GetResponse();

                // Any response that GetResponse returns without throwing counts as valid.
                result.Add(new ResultValidation<ConfigurationUrl>(valuePair.Key.ID, ConfigurationUrl.CreateUrl(uri)));

            }
            catch (Exception ex)
            {
                // An error status carries its response inside the exception; finally closes it too.
                if (ex is WebException webException)
                    response = webException.Response as HttpWebResponse;
                // Any exception, whether an error status, a refused connection or an address
                // WebRequest.Create cannot handle, produces the same InvalidURI message.
                result.Add(new ResultValidation<ConfigurationUrl>(valuePair.Key.ID, ConfigurationUrl.CreateUrl(uri), false, Labeler.Get.InvalidURI.ToString()));
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }
    }
}
