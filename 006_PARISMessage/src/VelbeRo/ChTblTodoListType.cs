/*
 * Defines a to-do list type with a description, mapped to the CH_TBL_TODO_LIST_TYPE table.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class ChTblTodoListType
    {
        public virtual int ToDoListTypeID
        {
            get;
            set;
        }

        public virtual string Description
        {
            get;
            set;
        }
    }

    public class ChTblTodoListTypeMap : ClassMap<ChTblTodoListType>
    {
        public ChTblTodoListTypeMap()
        {
            Table("CH_TBL_TODO_LIST_TYPE");
            LazyLoad();
            Id(x => x.ToDoListTypeID).GeneratedBy.Assigned().Column("ToDoListTypeID");
            Map(x => x.Description).Column("Description");
        }
    }
}
