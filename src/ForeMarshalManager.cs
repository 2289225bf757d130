using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;

namespace Dorlalix.P5.Interop.Marshalers
{
	/// <summary>
	/// Holds one entry per native type, keyed by its full type name. Creation is not locked, so
	/// concurrent first calls can race.
	/// </summary>
	public class ForeMarshalManager
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		private ForeMarshalManager()
		{
			m_MarshalersMap = new Dictionary<string, Marshaler>();
		}

		/// <summary>
		/// Статическая функция для получения экземпляра класса
		/// </summary>
		public static ForeMarshalManager GetInstance()
		{
			if (m_Manager == null)
			{
				// The instance must be assigned before registering, because RegisterMarshaler
				// returns silently while m_Manager is null.
				m_Manager = new ForeMarshalManager();

				new ForeCollectionMarshaler().RegisterMarshaler();
				new ForeDictionaryMarshaler().RegisterMarshaler();
				new ForeIStringListMarshaler().RegisterMarshaler(); 
				new ForeStringListMarshaler().RegisterMarshaler();
				new ForeIStringMapMarshaler().RegisterMarshaler();
				new ForeStringMapMarshaler().RegisterMarshaler();
				
                new ForeIOStreamSysMarshaler().RegisterMarshaler();
                // The second registration of the same type is ignored by the duplicate check.
                new ForeIOStreamSysMarshaler().RegisterMarshaler();
                new ForeIOStreamMarshaler().RegisterMarshaler();
                new ForeIStreamMarshaler().RegisterMarshaler();
			}
			return m_Manager;
		}

		/// <summary>
		/// Зарегестрировать маршалер для обработки типа
		/// </summary>
		/// <param name="foreType">Тип Fore</param>
		/// <param name="netType">.NET тип</param>
		/// <param name="marshaler">Маршалер</param>
		public static void RegisterMarshaler(Type foreType, Type netType, ICustomMarshaler marshaler)
		{
			Marshaler m = null;
			if (m_Manager == null)
				return;
			// The first marshaler registered for a native type wins; later ones are dropped.
			if (m_Manager.m_MarshalersMap.ContainsKey(foreType.FullName))
				return;
			m = new Marshaler();
			m.m_foreType = foreType;
			m.m_netType = netType;
			m.m_marshaler = marshaler;
			m_Manager.m_MarshalersMap.Add(foreType.FullName, m);
		}
		
		/// <summary>
		/// Получить копию
		/// </summary>
		public IDictionary<string, Marshaler> GetMapCopy()
		{
			IDictionary<string, Marshaler> Result = null;
			// A shallow copy: callers may change the map but share the Marshaler entries.
			Result = new Dictionary<string, Marshaler>(m_MarshalersMap);
			return Result;
		}

		/// <summary>
		/// Маршалер
		/// </summary>
		public class Marshaler
		{
			/// <summary>
			/// Тип Fore
			/// </summary>
			public Type m_foreType;
			/// <summary>
			/// .NET тип
			/// </summary>
			public Type m_netType;
			/// <summary>
			/// Маршалер
			/// </summary>
			public ICustomMarshaler m_marshaler;
		}

		/// <summary>
		/// Менеджер маршалеров
		/// </summary>
		private static ForeMarshalManager m_Manager;
		/// <summary>
		/// Таблица маршалеров
		/// </summary>
		private IDictionary<string, Marshaler> m_MarshalersMap;
	}
}
