using System;

namespace Core {
	class AssemblyInfoAttribute : System.Attribute {
	    public AssemblyInfoAttribute(string str) {}
	}
}
