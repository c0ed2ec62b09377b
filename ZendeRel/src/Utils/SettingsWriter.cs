using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;

namespace ZendeRel.Utils
{
    /// <summary>
    /// <para>This class can be used in order to persist a C# class.</para>
    /// <para>These "classes" tend to be (totally or partially) compliant with the JavaBeans
    /// convention. This is more generally known as POCO (Plain Old CLR Objects). You should
    /// restrict yourself to POCO.</para>
    /// </summary>
    public class SettingsWriter
    {
        static Dictionary<Type, XmlSerializer> xmlSerialCache;

        /// <summary>
        /// Saves a class in a settings.xml file. The assembly of the type in the evidence
        /// will determine the future path of the xml file.
        /// </summary>
        /// <param name="settings">The instance to persist.</param>
        public static void Save(object settings)
        {
            Save(SettingsScope.AppAndAssembly, null, settings);
        }

        /// <summary>
        /// Saves a class in an xml file. The assembly of the type in the evidence
        /// will determine the future path of the xml file.
        /// </summary>
        /// <param name="filename">The name of the file.</param>
        /// <param name="settings">The instance to persist.</param>
        public static void Save(string filename, object settings)
        {
            Save(SettingsScope.AppAndAssembly, filename, settings);
        }

        /// <summary>
        /// Saves a class in a settings.xml file. The assembly of the type in the evidence
        /// will determine the future path of the xml file.
        /// </summary>
        /// <param name="scope">The area this data should be accessible in</param>
        /// <param name="settings">The instance to persist.</param>
        public static void Save(SettingsScope scope, object settings)
        {
            Save(scope, null, settings);
        }

        /// <summary>
        /// Saves a class in an xml file. The assembly of the type in the evidence
        /// will determine the future path of the xml file.
        /// </summary>
        /// <param name="scope">The area this data should be accessible in</param>
        /// <param name="filename">The name of the file.</param>
        /// <param name="settings">The instance to persist.</param>
        public static void Save(SettingsScope scope, string filename, object settings)
        {
            // Both the store and the serializer are chosen from the runtime type, so a null
            // instance is rejected before either is looked up.
            if (settings == null)
                throw new ArgumentNullException();

            // Null or empty falls back to the same name TryLoad uses, so the parameterless Save
            // and Load overloads meet in one file.
            if (string.IsNullOrEmpty(filename))
                filename = "settings.xml";

            // The store is keyed by the runtime type's assembly, while TryLoad keys it by
            // typeof(T). A round trip finds the file only when both types come from the same
            // assembly. The XML is also written for the runtime type, not the declared one.
            using (IsolatedStorageFile storage = GetStorage(scope, settings.GetType()))
            {
                // FileMode.Create truncates an existing file, so earlier settings are replaced as
                // a whole, never merged.
                using (Stream outFile = new IsolatedStorageFileStream(filename, FileMode.Create, FileAccess.Write, storage))
                {
                    XmlSerializer ser = GetSerializer(settings.GetType());
                    // Exceptions from Serialize reach the caller; the using blocks still close the
                    // stream and the store.
                    ser.Serialize(outFile, settings);
                }
            }
        }

        /// <summary>
        /// Loads a class from a settings.xml file. The assembly of the type in the evidence
        /// will determine the path of the xml file.
        /// </summary>
        /// <typeparam name="T">The Type of the instance to load (must comply to the POCO convention).</typeparam>
        /// <returns>The instance of type T with properties corresponding the contents of settings.xml.</returns>
        public static T Load<T>()
        {
            return Load<T>(SettingsScope.AppAndAssembly, null);
        }

        /// <summary>
        /// Loads a class from an xml file. The assembly of the type in the evidence
        /// will determine the path of the xml file.
        /// </summary>
        /// <typeparam name="T">The Type of the instance to load (must comply to the POCO convention).</typeparam>
        /// <param name="filename">The name of the file.</param>
        /// <returns>The instance of type T with properties corresponding the contents of settings.xml.</returns>
        public static T Load<T>(string filename)
        {
            return Load<T>(SettingsScope.AppAndAssembly, filename);
        }

        /// <summary>
        /// Loads a class from a settings.xml file. The assembly of the type in the evidence
        /// will determine the path of the xml file.
        /// </summary>
        /// <typeparam name="T">The Type of the instance to load (must comply to the POCO convention).</typeparam>
        /// <param name="scope">The scope to look through</param>
        /// <returns>The instance of type T with properties corresponding the contents of settings.xml.</returns>
        public static T Load<T>(SettingsScope scope)
        {
            return Load<T>(scope, null);
        }

        /// <summary>
        /// Loads a class from an xml file. The assembly of the type in the evidence
        /// will determine the path of the xml file.
        /// </summary>
        /// <typeparam name="T">The Type of the instance to load (must comply to the POCO convention).</typeparam>
        /// <param name="scope">The area this data should be accessible in.</param>
        /// <param name="filename">The name of the file.</param>
        /// <returns>The instance of type T with properties corresponding the contents of settings.xml.</returns>
        public static T Load<T>(SettingsScope scope, string filename)
        {
            T tmp;
            if (TryLoad<T>(scope, filename, out tmp))
                return tmp;

            // Any false result from TryLoad ends here, including a file that exists but could not
            // be deserialized.
            throw new ArgumentException("No such file");
        }

        /// <summary>
        /// Tries to load a class from a settings.xml file. The assembly of the type in the evidence
        /// will determine the path of the xml file.
        /// </summary>
        /// <typeparam name="T">The Type of the instance to load (must comply to the POCO convention).</typeparam>
        /// <param name="value">The instance of type T with properties corresponding the contents of settings.xml.</param>
        /// <returns>true if the file was found and was deserialized; otherwise, false.</returns>
        public static bool TryLoad<T>(out T value)
        {
            return TryLoad<T>(SettingsScope.AppAndAssembly, null, out value);
        }

        /// <summary>
        /// Tries to load a class from a settings.xml file. The assembly of the type in the evidence
        /// will determine the path of the xml file.
        /// </summary>
        /// <typeparam name="T">The Type of the instance to load (must comply to the POCO convention).</typeparam>
        /// <param name="scope">The area this data should be accessible in.</param>
        /// <param name="value">The instance of type T with properties corresponding the contents of settings.xml.</param>
        /// <returns>true if the file was found and was deserialized; otherwise, false.</returns>
        public static bool TryLoad<T>(SettingsScope scope, out T value)
        {
            return TryLoad<T>(scope, null, out value);
        }

        /// <summary>
        /// Tries to load a class from an xml file. The assembly of the type in the evidence
        /// will determine the path of the xml file.
        /// </summary>
        /// <typeparam name="T">The Type of the instance to load (must comply to the POCO convention).</typeparam>
        /// <param name="filename">The name of the file.</param>
        /// <param name="value">The instance of type T with properties corresponding the contents of the file.</param>
        /// <returns>true if the file was found and was deserialized; otherwise, false.</returns>
        public static bool TryLoad<T>(string filename, out T value)
        {
            return TryLoad<T>(SettingsScope.AppAndAssembly, filename, out value);
        }

        /// <summary>
        /// Tries to load a class from an xml file. The assembly of the type in the evidence
        /// will determine the path of the xml file.
        /// </summary>
        /// <typeparam name="T">The Type of the instance to load (must comply to the POCO convention).</typeparam>
        /// <param name="scope">The area this data is accessible in.</param>
        /// <param name="filename">The name of the file.</param>
        /// <param name="value">The instance of type T with properties corresponding the contents of the file.</param>
        /// <returns>true if the file was found and was deserialized; otherwise, false.</returns>
        public static bool TryLoad<T>(SettingsScope scope, string filename, out T value)
        {
            if (string.IsNullOrEmpty(filename))
                filename = "settings.xml";

            // Only PolicyException from opening the store is turned into false; other storage or
            // IO exceptions reach the caller.
            try
            {
                using (IsolatedStorageFile storage = GetStorage(scope, typeof(T)))
                {
                    // GetFileNames treats the name as a search pattern. An empty result reports a
                    // missing file without an exception.
                    string[] files = storage.GetFileNames(filename);
                    if (files == null ||
                        files.Length == 0)
                    {
                        value = default(T);
                        return false;
                    }

                    using (Stream inFile = new IsolatedStorageFileStream(filename, FileMode.Open, FileAccess.Read, storage))
                    {
                        XmlSerializer ser = GetSerializer(typeof(T));

                        // XmlSerializer reports malformed or mismatched XML as
                        // InvalidOperationException. That case, XmlException and ArgumentException
                        // all count as "not loaded" rather than errors.
                        try
                        {
                            value = (T)ser.Deserialize(inFile);
                            return true;
                        }
                        catch (InvalidOperationException)
                        {
                            value = default(T);
                            return false;
                        }
                        catch (ArgumentException)
                        {
                            value = default(T);
                            return false;
                        }
                        catch (XmlException)
                        {
                            value = default(T);
                            return false;
                        }
                    }
                }
            }
            catch (System.Security.Policy.PolicyException)
            {
                // Evidence that the policy rejects is treated like a missing file.
                value = default(T);
                return false;
            }
        }

        /// <summary>
        /// Gets the appropriate IsolatedStorageFile to the scope/assembly requested
        /// </summary>
        /// <param name="scope">The scope being used</param>
        /// <param name="t">The type being serialized (to get the appropriate assembly)</param>
        /// <returns>An isolated store for retrieving/storing</returns>
        public static IsolatedStorageFile GetStorage(SettingsScope scope, Type t)
        {
            if (t == null)
                throw new ArgumentNullException();

            // Each scope opens a different store, so data saved under one scope is not visible
            // when loading with another.
            switch (scope)
            {
                case SettingsScope.Assembly:
                    // The store is keyed by user and by the assembly of t only, so any application
                    // using that assembly shares it.
                    return IsolatedStorageFile.GetStore(
                        IsolatedStorageScope.User | IsolatedStorageScope.Assembly,
                        null, null, t.Assembly.Evidence, null);
                
                case SettingsScope.Application:
                    // This branch ignores t; the store depends on the user and the application
                    // alone.
                    return IsolatedStorageFile.GetUserStoreForApplication();

                case SettingsScope.AppAndAssembly:
                // Any unrecognised enum value falls into this branch. It uses the narrowest store:
                // user, current domain and assembly of t.
                default:
                    return IsolatedStorageFile.GetStore(
                        IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly,
                        AppDomain.CurrentDomain.Evidence, null, t.Assembly.Evidence, null);

            }
        }

        /// <summary>
        /// Gets an XmlSerializer from a cache of made ones.
        /// Not threadsafe.
        /// </summary>
        public static XmlSerializer GetSerializer(Type t)
        {
            if (t == null)
                throw new ArgumentNullException();

            // Created lazily on first use, and shared by every caller in the process.
            if (xmlSerialCache == null)
                xmlSerialCache = new Dictionary<Type, XmlSerializer>();

            XmlSerializer r;
            // Building an XmlSerializer reflects over the whole type, so one instance per type is
            // kept and reused for the life of the process.
            if (!xmlSerialCache.TryGetValue(t, out r))
            {
                r = new XmlSerializer(t);
                xmlSerialCache[t] = r;
            }

            return r;
        }
    }
}
