/*
 * Declares plain classes that nest like a response payload. SpaceResult wraps one RegisterData
 * under data.register together with a message and a code. SpaceListResult wraps data.registers,
 * which pairs a Pagination total with a list of RegisterData. Most classes have a public
 * parameterless constructor and lower-case get/set properties whose names would have to match the
 * incoming keys.
 */
using Assets.Scripts.Comm;
using System.Collections.Generic;

namespace Assets.Scripts.Models
{
    public class Models
    {
        public Models() { }
    }

    public class ResponseValue
    {
        /// <summary>
        /// ResponseValue uses public fields and no explicit constructor, unlike the property-based
        /// classes around it.
        /// </summary>
        public string Message;
        public int StatusCode;
    }
    public class SpaceResult
    {
        public SpaceResult() { }
        public SpaceData data { get; set; }

        public string  message { get; set; }

        public int code { get; set; }
    }

    public class SpaceData
    {
        public SpaceData()
        { }

        public RegisterData register { get; set; }
    }



    public class Pagination
    {
        public Pagination() { }
        public int total { get; set; }
    }

    public class Registers
    {
        public Registers()
        { }

        public Pagination pagination { get; set; }

        public List<RegisterData> data { get; set; }
    }
    public class Data
    {
        public Data()
        { }

        public Registers registers { get; set; }
    }
    public class SpaceListResult
    {
        public SpaceListResult() { }
        public Data data { get; set; }

        public int code { get; set; }
    }

}
