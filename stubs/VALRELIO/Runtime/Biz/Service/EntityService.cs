// 替身（stubs/）：VALRELIO 运行时的实体服务基类，见 ServiceFactory.cs。
// Stand-in for the VALRELIO runtime's entity service, on entity sets kept as XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VALRELIO.Runtime.Biz.Service
{
    /// <summary>
    /// 实体服务基类：实体集保存在 XmlEntityStore 中，每次修改后写回
    /// </summary>
    public abstract class EntityService<T> : IEntityService<T>
    {
        private readonly XmlEntityStore _store;
        private readonly PropertyInfo _key;
        private readonly List<T> _entities;

        protected EntityService(XmlEntityStore store, string keyName)
        {
            _store = store;
            _key = typeof(T).GetProperty(keyName);
            _entities = store.Load<T>();
        }

        private long KeyOf(T entity)
        {
            return (long)_key.GetValue(entity);
        }

        public int InsertEntity(T entity)
        {
            lock (_store)
            {
                _key.SetValue(entity, _entities.Select(KeyOf).DefaultIfEmpty(0).Max() + 1);
                _entities.Add(entity);
                _store.Save(_entities);
                return 1;
            }
        }

        public int SaveChanges(T entity)
        {
            lock (_store)
            {
                T stored = _entities.FirstOrDefault(e => KeyOf(e) == KeyOf(entity));
                if (stored == null)
                {
                    return 0;
                }
                //只保存调用方设置过（非默认值）的字段
                foreach (PropertyInfo property in typeof(T).GetProperties())
                {
                    object value = property.GetValue(entity);
                    object unset = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (!Equals(value, unset))
                    {
                        property.SetValue(stored, value);
                    }
                }
                _store.Save(_entities);
                return 1;
            }
        }

        public IList<T> GetEntityList(Func<T, bool> criteria)
        {
            lock (_store)
            {
                return _entities.Where(criteria).ToList();
            }
        }

        public int DeleteEntity(long id)
        {
            lock (_store)
            {
                int count = _entities.RemoveAll(e => KeyOf(e) == id);
                _store.Save(_entities);
                return count;
            }
        }
    }
}
