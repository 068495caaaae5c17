/*
 * Loads dependent assemblies from this assembly's manifest resources when the runtime cannot
 * resolve them itself. Initialize creates one resolver, guarded by a static flag, and that
 * resolver subscribes to AppDomain.AssemblyResolve. On each request the handler strips the name to
 * its simple form, loads any matching resource on a cache miss, and returns the assembly from a
 * Hashtable keyed by simple name.
 */
using System;
namespace EmbeddedAssemblyLoading
{
	using System.Collections;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Security.Cryptography;
	using System.Text;
	
	internal class AssemblyResolver
	{
		private System.Collections.Hashtable loadedAssemblies;
		
		private static bool initialized = false;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblyResolver()
		{
			// The event delegate keeps this instance alive even though Initialize discards the
			// reference.
			System.AppDomain CurrentDomain = System.AppDomain.CurrentDomain;
			CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
			if (!AssemblyResolver.initialized)
			{
				AssemblyResolver.initialized = true;
				new AssemblyResolver();
			}
		}
		
		//Load assembly from our local resource
		[MethodImpl(MethodImplOptions.NoInlining)]
		private System.Reflection.Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			if(this.loadedAssemblies==null)
			{
				this.loadedAssemblies=new System.Collections.Hashtable();
			}
			// On a miss a resource load is attempted; any failure is swallowed, and the lookup
			// below then returns null.
			if (this.loadedAssemblies[GetShortName(args.Name.Trim())]==null)
			{
				try
				{
					RSACryptoServiceProvider.UseMachineKeyStore = true;
					MD5 md5Hash = new MD5CryptoServiceProvider();
					byte[] bytes = Encoding.Unicode.GetBytes(GetShortName(args.Name.Trim()));
					// The resource name is a prefix plus the Base64 MD5 of the UTF-16 simple name,
					// so it must match the embedded name exactly.
					string hash = SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(316968) + System.Convert.ToBase64String(md5Hash.ComputeHash(bytes));
            
					System.IO.Stream Stream = typeof(AssemblyResolver).Assembly.GetManifestResourceStream (hash);
					if(Stream!=null)
					{
						try
						{
							System.IO.BinaryReader Reader = new System.IO.BinaryReader(Stream);
							Reader.BaseStream.Position = 0;
							byte[] buffer = new byte[Stream.Length];
							Reader.Read(buffer, 0, buffer.Length);
							Reader.Close();
							// The cache key comes from the loaded assembly's own FullName; if that
							// differs from the requested simple name, later lookups still miss.
							System.Reflection.Assembly Library_temp = System.Reflection.Assembly.Load(buffer);
							//put assembly into our resulution hash
							this.loadedAssemblies.Add(GetShortName(Library_temp.FullName.Trim()),
							                                    Library_temp);
						}
						catch
						{
						
						}
					}
				}
				catch(System.Exception)
				{
				}
			}
			System.String libNo="";
			System.String libNoCor="";
		
			// Returning null tells the runtime this handler could not resolve the name.
			System.Reflection.Assembly retLib=null;
			try
			{
				libNo=args.Name.Trim();
				libNoCor=GetShortName(libNo);
				if(this.loadedAssemblies[(System.Object)libNoCor]!=null)
				{
					retLib=(System.Reflection.Assembly)this.loadedAssemblies[(System.Object)libNoCor];
				}
			}
			catch (Exception)
			{
			}
		
			//return assembly saved in our resolution hash
			return retLib;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private System.String GetShortName(System.String name)
		{
			System.String curTxt = name.Trim();
			int idx=curTxt.IndexOf(',');
			if(idx>=0)
			{
				curTxt=curTxt.Substring(0,idx);
			}
			return curTxt;
		}
	}
}
