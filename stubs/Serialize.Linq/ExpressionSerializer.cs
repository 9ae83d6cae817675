// Stand-in for Serialize.Linq's ExpressionSerializer: writes a lambda filter to bytes and reads it back.
// Parts of the tree that use no lambda parameter (constants, captured variables) are evaluated and sent as constants.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace Serialize.Linq.Serializers
{
    public class ExpressionSerializer
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        // The unary nodes Read rebuilds; Write refuses any other.
        static readonly ExpressionType[] Unary = { ExpressionType.Not, ExpressionType.Negate, ExpressionType.NegateChecked, ExpressionType.UnaryPlus,
            ExpressionType.OnesComplement, ExpressionType.Convert, ExpressionType.ConvertChecked, ExpressionType.Quote, ExpressionType.ArrayLength, ExpressionType.TypeAs };

        /// <summary>
        /// The BinarySerializer argument is ignored, because this stub has only its own binary
        /// format. Serialize.Linq's ExpressionSerializer instead writes its expression nodes with
        /// the serializer it is given.
        /// </summary>
        public ExpressionSerializer(BinarySerializer serializer)
        {
        }

        /// <summary>
        /// The bytes follow this stub's own layout: the node type, then the type name, then the
        /// node's fields, depth first. Only DeserializeBinary here reads them back;
        /// Serialize.Linq's binary serializer does not.
        /// </summary>
        public byte[] SerializeBinary(Expression expression)
        {
            var ms = new MemoryStream();
            Write(new BinaryWriter(ms), expression);
            return ms.ToArray();
        }

        public Expression DeserializeBinary(byte[] bytes)
        {
            return Read(new BinaryReader(new MemoryStream(bytes)), new List<ParameterExpression>());
        }

        static void WriteType(BinaryWriter w, Type t)
        {
            w.Write(t == null ? "" : t.AssemblyQualifiedName);
        }

        static Type ReadType(BinaryReader r)
        {
            var name = r.ReadString();
            return name == "" ? null : Type.GetType(name, true);
        }

        static void WriteMember(BinaryWriter w, MemberInfo m)
        {
            WriteType(w, m.DeclaringType);
            w.Write(m.Name);
            var method = m as MethodInfo;
            w.Write(method == null ? -1 : method.GetParameters().Length);
            if (method == null)
                return;
            var generic = method.IsGenericMethod ? method.GetGenericArguments() : new Type[0];
            w.Write(generic.Length);
            foreach (var t in generic.Concat(method.GetParameters().Select(p => p.ParameterType)))
                WriteType(w, t);
        }

        static MemberInfo ReadMember(BinaryReader r)
        {
            var type = ReadType(r);
            var name = r.ReadString();
            var count = r.ReadInt32();
            if (count < 0)
                return (MemberInfo)type.GetProperty(name, All) ?? type.GetField(name, All);
            var generic = Enumerable.Range(0, r.ReadInt32()).Select(i => ReadType(r)).ToArray();
            var parameters = Enumerable.Range(0, count).Select(i => ReadType(r)).ToArray();
            return type.GetMethods(All)
                .Where(m => m.Name == name && m.GetGenericArguments().Length == generic.Length && m.GetParameters().Length == count)
                .Select(m => m.IsGenericMethodDefinition ? m.MakeGenericMethod(generic) : m)
                .First(m => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameters));
        }

        static bool UsesParameter(Expression e)
        {
            var finder = new ParameterFinder();
            finder.Visit(e);
            return finder.Found;
        }

        class ParameterFinder : ExpressionVisitor
        {
            public bool Found;

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found = true;
                return node;
            }
        }

        static void Write(BinaryWriter w, Expression e)
        {
            if (e == null)
            {
                w.Write(-1);
                return;
            }
            if (!(e is ConstantExpression) && !(e is LambdaExpression) && e.NodeType != ExpressionType.Quote && !UsesParameter(e))
                e = Expression.Constant(Expression.Lambda(e).Compile().DynamicInvoke(), e.Type);

            w.Write((int)e.NodeType);
            WriteType(w, e.Type);
            switch (e)
            {
                case ConstantExpression c:
                    var ms = new MemoryStream();
                    if (c.Value != null)
                        new BinaryFormatter().Serialize(ms, c.Value);
                    w.Write((int)ms.Length);
                    w.Write(ms.ToArray());
                    break;
                case ParameterExpression p:
                    w.Write(p.Name ?? "");
                    break;
                case LambdaExpression l:
                    w.Write(l.Parameters.Count);
                    foreach (var p in l.Parameters)
                    {
                        w.Write(p.Name ?? "");
                        WriteType(w, p.Type);
                    }
                    Write(w, l.Body);
                    break;
                case MemberExpression m:
                    WriteMember(w, m.Member);
                    Write(w, m.Expression);
                    break;
                case BinaryExpression b:
                    Write(w, b.Left);
                    Write(w, b.Right);
                    w.Write(b.IsLiftedToNull);
                    w.Write(b.Method != null);
                    if (b.Method != null)
                        WriteMember(w, b.Method);
                    break;
                case UnaryExpression u when Unary.Contains(u.NodeType):
                    Write(w, u.Operand);
                    break;
                case MethodCallExpression call:
                    WriteMember(w, call.Method);
                    Write(w, call.Object);
                    foreach (var a in call.Arguments)
                        Write(w, a);
                    break;
                case ConditionalExpression cond:
                    Write(w, cond.Test);
                    Write(w, cond.IfTrue);
                    Write(w, cond.IfFalse);
                    break;
                default:
                    // A node that still uses a lambda parameter throws here if it is of any kind
                    // not in this switch, such as New, NewArrayInit, MemberInit, Invoke or TypeIs.
                    // Serialize.Linq serializes those kinds as well.
                    throw new NotSupportedException("Expression node " + e.NodeType + " can't be serialized.");
            }
        }

        static Expression Read(BinaryReader r, List<ParameterExpression> scope)
        {
            var nodeType = (ExpressionType)r.ReadInt32();
            if ((int)nodeType == -1)
                return null;
            var type = ReadType(r);
            switch (nodeType)
            {
                case ExpressionType.Constant:
                    var bytes = r.ReadBytes(r.ReadInt32());
                    return Expression.Constant(bytes.Length == 0 ? null : new BinaryFormatter { Binder = new ConstantBinder() }.Deserialize(new MemoryStream(bytes)), type);
                case ExpressionType.Parameter:
                    var name = r.ReadString();
                    return scope.Last(p => p.Name == name && p.Type == type);
                case ExpressionType.Lambda:
                    var parameters = new List<ParameterExpression>();
                    for (int i = r.ReadInt32(); i > 0; i--)
                    {
                        var parameterName = r.ReadString();
                        parameters.Add(Expression.Parameter(ReadType(r), parameterName));
                    }
                    var body = Read(r, scope.Concat(parameters).ToList());
                    return Expression.Lambda(type, body, parameters);
                case ExpressionType.MemberAccess:
                    var member = ReadMember(r);
                    return Expression.MakeMemberAccess(Read(r, scope), member);
                case ExpressionType.Call:
                    var method = (MethodInfo)ReadMember(r);
                    var instance = Read(r, scope);
                    return Expression.Call(instance, method, method.GetParameters().Select(p => Read(r, scope)).ToArray());
                case ExpressionType.Conditional:
                    return Expression.Condition(Read(r, scope), Read(r, scope), Read(r, scope), type);
                case var unary when Unary.Contains(unary):
                    return Expression.MakeUnary(nodeType, Read(r, scope), type);
                default:
                    var left = Read(r, scope);
                    var right = Read(r, scope);
                    var liftToNull = r.ReadBoolean();
                    var op = r.ReadBoolean() ? (MethodInfo)ReadMember(r) : null;
                    return Expression.MakeBinary(nodeType, left, right, liftToNull, op);
            }
        }

        // A constant is read back only as the framework's plain values and collections (no delegates).
        class ConstantBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName, true);
                if (!IsPlain(type))
                    throw new System.Runtime.Serialization.SerializationException("Type not allowed in a constant: " + typeName);
                return type;
            }

            static bool IsPlain(Type type) => type.IsArray ? IsPlain(type.GetElementType())
                : (!type.IsGenericType || type.GetGenericArguments().All(IsPlain)) && (type.Namespace == "System" || type.Namespace == "System.Collections.Generic")
                    && !type.FullName.StartsWith("System.DelegateSerializationHolder");
        }
    }
}
