/*
 * A tree node holding a string Id and its child nodes; Items starts null.
 */
using System;
using System.Collections.Generic;

namespace QuavoTor
{
    public class IdNode
    {
        public String Id { get; set; }

        public List<IdNode> Items {get;set;} 
    }
}
