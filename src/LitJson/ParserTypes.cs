/*
 * Internal parser types: the states a parse can be in, grammar token codes, and PropertyMetadata,
 * which records a reflected member, whether it is a field, and its type.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal enum ParserToken
    {
        /// <summary>
        /// Starting at 65536 places every token code above the whole range of char values, 0 to
        /// 65535.
        /// </summary>
        None = 65536,
        Number,
        True,
        False,
        Null,
        CharSeq,
        Char,
        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,
        End,
        Epsilon
    }

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }
}
