// Turn off Certain Warnings
#pragma warning disable 183

using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using WALK_Compiler2;

namespace BRIVONOR.POSXML
{
	public class PosXML
	{
		private const int NUMEROVARIAVEIS = 512;
		private const int NUMEROFUNCOES = 128;
		private const int MAXNUMEROVARIAVEISSTRING = 256; 
		private int lineNumber,linePosition,numFunctions, numVariablesInteger, numVariablesString;
		private string[] TAB_VARIAVEIS = new string[NUMEROVARIAVEIS];
		private string[] TAB_FUNCTIONS = new string[NUMEROFUNCOES];
		private string FIM_VALUE = "\n";
		private string FIM_COMANDO = "\r";
		private string ASPAS = "";
		private string WHITE_SPACE = "";
		private StringBuilder COMP_SOURCE = new StringBuilder();
		
		private string language = "";

		public PosXML()
				{
					language="pt-br";
				}
		public PosXML(string language)
				{
					this.language=language;
				}
		
		#region Public


		/// <summary>
	    /// Return the number of variables instancied in the aplication 
	    /// </summary>
		public int GetNumberOfVariablesInteger 
		{
			get 
			{
				return  numVariablesInteger;
			}
		}

		/// <summary>
	    /// Return the number of variables instancied in the aplication 
	    /// </summary>
		public int GetNumberOfVariablesString
		{
			get 
			{
				return  numVariablesString;
			}
		}

		/// <summary>
	    /// Return the max number of variables to be instancied in the aplication 
	    /// </summary>
		public int GetNumberOfMaxVariables 
		{
			get 
			{
				return  NUMEROVARIAVEIS;
			}
		}

		/// <summary>
	    /// Return the number of functions instancied in the aplication 
	    /// </summary>
		public int GetNumberOfFunctions 
		{
			get 
			{
				return  numFunctions;
			}
		}

		/// <summary>
	    /// Return the max number of functions to be instancied in the aplication 
	    /// </summary>
		public int GetNumberOfMaxFunctions 
		{
			get 
			{
				return  NUMEROFUNCOES;
			}
		}

		/// <summary>
		/// Clear memory
		/// </summary>
		public void LimpaMemoriaFuncoesVariaveis()
		{
			TAB_VARIAVEIS		= new string[NUMEROVARIAVEIS];
			TAB_FUNCTIONS		= new string[NUMEROFUNCOES];
			numVariablesInteger = 0;
			numVariablesString  = 0;
			numFunctions		= 0;
		}

		/// <summary>
		/// Compile the XML source code
		/// </summary>
		/// <param name="_xmlsource">The XML content string</param>
		/// <example> 
		/// <code>
		/// BRIVONOR.POSXML.PosXML compilador;
		/// compilador = new BRIVONOR.POSXML.PosXML(); 
		/// try
		/// {
		///		string sourceCode = "&lt;pagina nome=&quot;PAGINA01&quot;&gt;&lt;al desc=&quot;Ola WALK&quot;&gt;&lt;/pagina&gt;";
		///		sourceCode = compilador.Compile(sourceCode,""); 
		///		if (sourceCode!="")
		///		 mensagem = "Aplicação Compilada com sucesso!";
		///	}
		///	catch (Exception exc)
		///	{
		///	    mensagem = "Erro de compilacao!!" + exc.Message; 
		///	}
		///	</code>
		/// </example>
		public string Compile(string _xmlsource)
		{
			return Compile(_xmlsource, "");
		}
		public string Compile(string _xmlsource, string schemaPath)
		{
			XmlTextReader reader=null;
			StringReader sr = null;
			if(schemaPath=="")
			{
				// With no schema path, the schema is read from a resource embedded in this
				// assembly, named after the assembly plus ".POSXML.posxml.xsd".
				string sName =  Assembly.GetExecutingAssembly().GetName().Name+ ".POSXML.posxml.xsd";
				using( Stream s1 = Assembly.GetExecutingAssembly().GetManifestResourceStream(sName))
				{
					sr = new StringReader(OpenFileString("", s1));
				}
			}
			else
			{
				sr = new StringReader(OpenFileString(schemaPath));
			}
			reader = new XmlTextReader(sr);
			{
				string applicationInitialString = "";
				if (language == "pt-br")
					applicationInitialString = "<aplicativoposxml xmlns=\"http://tempuri.org/posxml.xsd\">";
				else if (language == "en")
					applicationInitialString = "<posxmlapplication xmlns=\"http://tempuri.org/posxml.xsd\">";
				
				// A fragment without the root element, such as a single page, is wrapped in the
				// root element for the current language so that it validates against the schema.
				if(_xmlsource.IndexOf(applicationInitialString,0) == -1)
				{
					_xmlsource = _xmlsource.Insert(0,applicationInitialString);
					if (language == "pt-br")
						_xmlsource = _xmlsource.Insert(_xmlsource.Length ,"</aplicativoposxml>");
					else if (language == "en")
						_xmlsource = _xmlsource.Insert(_xmlsource.Length ,"</posxmlapplication>");
				}
				{
				// Create the XML fragment to be parsed.
							
				XmlReaderSettings settings = new XmlReaderSettings();
				// Add the schema to the reader.	
				settings.CloseInput = true;
				settings.IgnoreComments = true;		
				// Validation is required because each element's instruction settings are read from
				// the schema annotations through SchemaInfo in PreencheTabelaParametros.
				settings.Schemas.Add(null, reader); 
				settings.ValidationType = ValidationType.Schema;
				settings.ValidationFlags = XmlSchemaValidationFlags.ProcessSchemaLocation;
	
				// Creat the StringReader,and the XMLReader to parse the XML content.
				StringReader original_xml 		= new StringReader(_xmlsource);
				XmlTextReader reader_original 	= new XmlTextReader(original_xml); 
				// With no resolver, external entities and DTDs in the source are not fetched.
				reader_original.XmlResolver 	= null;
				XmlReader source 				= XmlReader.Create(reader_original, settings);

				// Only the output buffer is cleared here. The variable and function tables stay
				// filled across calls until LimpaMemoriaFuncoesVariaveis is called, so numbering
				// carries on from the previous compile.
				COMP_SOURCE.Remove(0,COMP_SOURCE.Length);					
				try 
				{
				while (source.Read())
				{
					//Import some important propertys.
					lineNumber	= reader_original.LineNumber;
					linePosition= reader_original.LinePosition;
					switch (source.NodeType) 
					{
						//the application and page nodes are ignored
						case XmlNodeType.Element:
							string sname = source.Name;
							switch (sname)
							{
								// Root and page elements produce no instructions in either
								// language. The output is one flat stream of commands.
								case "aplicativoposxml" :
								case "pagina" :
								case "posxmlapplication" :
								case "page" :
								{
								}
								break;
								default :
								{
									string[] configuracaoInstrucao 		= new string[4];
									string[] tabelaParametros			= new string[source.AttributeCount];
									PreencheTabelaParametros(sname, ref tabelaParametros, ref configuracaoInstrucao, source, false);
									StartElement(sname, tabelaParametros, configuracaoInstrucao);
								}
								break;
							}
							break;
						// End elements are looked up with a leading "/" so they take the
						// end-element settings, annotation item 2, for opcodes that close a block.
						case XmlNodeType.EndElement:
							string eName = "/"+source.Name;
							
							switch (eName)
							{
								case "/aplicativoposxml" :
								case "/pagina" :
								case "/posxmlapplication" :
								case "/page" :
								{
								}
								break;
								default :
								{
									string[] configuracaoInstrucao = new string[4];
									string[] tabelaParametros = new string[source.AttributeCount];							
									PreencheTabelaParametros(eName, ref tabelaParametros, ref configuracaoInstrucao, source, true);
									StartElement(eName, tabelaParametros, configuracaoInstrucao);							
								}
								break;
							}
							break;
					}
				}
				// Jump values can only be filled in once the whole output is known, so they are
				// resolved in a second pass over the finished text.
				return ProcessJumpPoints(COMP_SOURCE.ToString());
				} 
				catch (XmlSchemaException e) 
				{
					// Schema errors are raised again as XmlException so that callers only need to
					// handle one exception type, which keeps the line and column.
					throw new XmlException(e.Message, e, e.LineNumber, e.LinePosition);
				}
				}
			}
		}

		/// <summary>
		/// Create an Jump Description | Jump byte[1] = typeStructure; jump byte[2] textPoint   
		/// </summary>
		/// <param name="typeStructure"></param>
		/// <param name="textPoint"></param>
		void CreateJump(System.Collections.Hashtable jumpPoints,
									string				typeStructure,
									int					textPoint, 
									int					jumpPosition,
									string				functionNumber)
		{
			System.Collections.Hashtable jumpPointHash = new System.Collections.Hashtable();
			jumpPointHash[0] = typeStructure;
			jumpPointHash[2] = textPoint  + 1;
			jumpPointHash[4] = textPoint  + 1;
			jumpPointHash[5] = functionNumber;
			if (jumpPosition > -1)
			{
				jumpPointHash[1] = jumpPosition;
				jumpPointHash[3] = jumpPosition;
			}
			jumpPoints[jumpPoints.Count] = jumpPointHash;
		}

		/// <summary>
		/// Insert the jump Point in the position specified
		/// </summary>
		/// <param name="typeStructure"></param>
		/// <param name="textPoint"></param>
		int InsertJumpPoint(System.Collections.Hashtable jumpPoints,
									string				typeStructure,
									int					textPoint)
		{
			if (jumpPoints.Count == 0)
				return -1;
			int i = jumpPoints.Count - 1 ;
			//if structure
			if (typeStructure == "if")
			{
				while (!(((Hashtable)jumpPoints[i])[1] == null && (string)((Hashtable)jumpPoints[i])[0] == "if"))
					i--;
				((Hashtable)jumpPoints[i])[1] = textPoint;
				((Hashtable)jumpPoints[i])[3] = textPoint;
			}
			else if (typeStructure == "funcao")
			{
				while (!(((Hashtable)jumpPoints[i])[1] == null && (string)((Hashtable)jumpPoints[i])[0] == "funcao"))
					i--;
				((Hashtable)jumpPoints[i])[1] = textPoint;
				((Hashtable)jumpPoints[i])[3] = textPoint;
			}
			else
			{
				while (!((string)((Hashtable)jumpPoints[i])[0] == "while" && ((Hashtable)jumpPoints[i])[1] == null))
				{
					if (((Hashtable)jumpPoints[i])[1] == null && (string)((Hashtable)jumpPoints[i])[0] == "break")
					{
						((Hashtable)jumpPoints[i])[1] = textPoint;
						((Hashtable)jumpPoints[i])[3] = textPoint;
					}
					i--;
				}
				((Hashtable)jumpPoints[i])[1] = textPoint;
				((Hashtable)jumpPoints[i])[3] = textPoint;
				return (int)((Hashtable)jumpPoints[i])[2]-1;
			}
			return -1;
		}


		/// <summary>
		/// Process the Jump Points inserting the jump strings in they positions
		/// </summary>
		string ProcessJumpPoints(string compiledSource)
		{
			Hashtable jumpPoints = new Hashtable();
			for (int i = 0; i < compiledSource.Length; i++)
			{
				// Entries are recorded in text order, and the later passes rely on that order when
				// they search backwards for the open structure a closer belongs to.
				if (i == 0 ||compiledSource[i-1] == '\r' )
				{
					switch(compiledSource[i])
					{
						//WHILE INIT
						case 'V':{CreateJumpPOG(jumpPoints,"while",i,compiledSource);break;}
						//BREAK WHILE
						case 'Z':{CreateJumpPOG(jumpPoints,"break",i,compiledSource);break;}
						//WHILE INIT END
						case 'v':
							{
								int referenceJumpPoint = CreateJumpPOG(jumpPoints,"endwhile",i,compiledSource);
								InsertPOGRef(jumpPoints,"endwhile",referenceJumpPoint);
								break;
							}
						
						
						//FUNCTION INIT
						case 'l':{CreateJumpPOG(jumpPoints,"funcao",i,compiledSource);break;}
						//FUNCTION INIT END
						case 'r':{CreateJumpPOG(jumpPoints,"fimfuncao",i,compiledSource);break;}
						//FUNCTION CALL
						case 'g':{CreateJumpPOG(jumpPoints,"chamafuncao",i,compiledSource);break;}


						//IF COMMAND
						case 'I':
							{
								CreateJumpPOG(jumpPoints,"if",i,compiledSource);
								break;
							}
						//IF COMMAND END
						case 'E':
							{
								int referenceJumpPoint = CreateJumpPOG(jumpPoints,"endif",i,compiledSource);
								InsertPOGRef(jumpPoints,"endif",referenceJumpPoint);
								break;
							}
						//ELSE COMMAND END
						case ',':
							{
								int referenceJumpPoint = CreateJumpPOG(jumpPoints,"else",i,compiledSource);
								InsertPOGRef(jumpPoints,"else",referenceJumpPoint);
								break;
							}
					}				
				}
			}
			//Inserts reference of functions init and functions end (9) e functions init and functions call (10) 
			InsertPOGFunctionRef(jumpPoints);
			//Increase the Jumppoint Value in the higher iteration jump
			IncreaseHigherJumpPoints(jumpPoints);
			//Check if there is an increase on text size when inserting the jump points
			CheckPOGIncreaseSize(jumpPoints);
			//take the value to jump from the reference
			TakeJumpValueFromReference(jumpPoints);

			return InsertPOGJumpPoints(jumpPoints,compiledSource);
		}

		/// <summary>
		/// Slots in each jump entry: [0] type, [1] jump value, [2] insert position in the text, [3]
		/// index of the referenced entry, [4] length of the inserted value, [5] function number,
		/// [6] always 0.
		/// </summary>
		void InsertPOGFunctionRef(Hashtable jumpPoints)
		{
			//reference (9) <---> (0) || (2) <---> (3)
			int indexReference = 0;
			for (int i = jumpPoints.Count -1; i >= 0; i--)
			{		
				// Each "fimfuncao" is paired with the nearest earlier "funcao" that has no partner
				// yet, so nested definitions pair from the inside out.
				if ((string)((Hashtable)jumpPoints[i])[0] == "fimfuncao")
				{
					indexReference = i;
					while (indexReference >= 0)
					{
						if ((string)((Hashtable)jumpPoints[indexReference])[0] == "funcao" && ((Hashtable)jumpPoints[indexReference])[3] == null)
						{
							//insert the values on the jump reference
							((Hashtable)jumpPoints[indexReference])[3] = i;
							((Hashtable)jumpPoints[i])[3] = indexReference;
							break;
						}	
						indexReference--;
					}
				}
			}
			//reference (10) <---> (0) || (2) <---> (3)
			for (int i = jumpPoints.Count -1; i >= 0; i--)
			{		
				// A call is linked to the "funcao" entry with the same function number. The search
				// starts from the end, so if there are duplicates the last definition wins.
				if ((string)((Hashtable)jumpPoints[i])[0] == "chamafuncao")
				{
					indexReference = jumpPoints.Count -1;
					while (indexReference >= 0)
					{
						if (Convert.ToInt32(((Hashtable)jumpPoints[indexReference])[5]) == Convert.ToInt32(((Hashtable)jumpPoints[i])[5]) && (string)((Hashtable)jumpPoints[indexReference])[0] == "funcao")
						{	
							//insert the values on the jump reference
							((Hashtable)jumpPoints[i])[3] = indexReference;
							break;
						}
						indexReference--;
					}
				}
			}
		}
		
		/// <summary>
		/// Insert the jumpsPoints in to the main source
		/// </summary>
		string InsertPOGJumpPoints(Hashtable jumpPoints, string compiledSource)
		{
			StringBuilder sb = new StringBuilder(compiledSource);
			// Insert positions in slot [2] have already been moved forward by the lengths of all
			// earlier inserts. Inserting in ascending order therefore lands each value at its
			// intended place.
			for (int i = 0 ; jumpPoints[i] != null ; i++)
			{
				Hashtable curJump = (Hashtable)jumpPoints[i];		
				// Closing "endif" and "fimfuncao" entries are only targets. Nothing is written
				// after them.
				if ((string)curJump[0] != "endif" && (string)curJump[0] != "fimfuncao")
				{		
					//(value of jump)(fim_value)
					string pointValue = Convert.ToString(curJump[1])+FIM_VALUE;
					//insert the jumppoint
					sb.Insert((int)curJump[2],pointValue);
				}
			}
			return sb.ToString();
		}

		void TakeJumpValueFromReference(Hashtable jumpPoints)
		{
			int curPosition = 0;
			for (int i = jumpPoints.Count -1; i >= 0; i--)
			{		
				Hashtable curJump = (Hashtable)jumpPoints[i];
				int jumpReferencePosition = Convert.ToInt32(curJump[3]);
				Hashtable jumpReference  =  (Hashtable)jumpPoints[jumpReferencePosition];

				//go to the reference jumpPoint Position (including the VID in the size)
				curPosition = Convert.ToInt32(jumpReference[2])-1;

				//one more step back because of the V command (while)			
				if ((string)jumpReference[0] == "while")
					curPosition--;

				//returns the position of the jumpPoint to the jump structure
				curJump[1] = curPosition;
			}
		}	

		/// <summary>
		/// Check the increase of each jump structure (only jump function structures uses this routine)
		/// </summary>
		void CheckPOGIncreaseSize(Hashtable jumpPoints)
		{
			for (int i = 0 ; jumpPoints[i] != null ; i++)
			{	
				int trueJumpValueDecrease = 0;
				//get the jump structure
				Hashtable curJump		= (Hashtable)jumpPoints[i];

				//get the reference to the jump structure
				int RefJumpPoint = Convert.ToInt32(curJump[3]);

				//get the jump reference structure
				Hashtable curJumpReference = (Hashtable)jumpPoints[RefJumpPoint];
				
				// The digit count is recomputed the same way as in IncreaseHigherJumpPoints. Where
				// the real count differs from the estimate in [4], every later insert position
				// moves by one.
				if ((string)curJumpReference[0] == "while")
					trueJumpValueDecrease = Convert.ToString(Convert.ToInt32(curJumpReference[2])-2).Length;
				else if ((string)curJumpReference[0] == "endif" || (string)curJumpReference[0] == "fimfuncao")
					trueJumpValueDecrease = Convert.ToString(Convert.ToInt32(curJumpReference[2])).Length;
				else
					trueJumpValueDecrease = Convert.ToString(Convert.ToInt32(curJumpReference[2])-1).Length;

				// The extra 1 is the "\n" that ends the value.
				trueJumpValueDecrease += 1;

				if ((Convert.ToInt32(curJump[4])!= trueJumpValueDecrease
					&& Convert.ToString(curJump[0])!= "fimfuncao") 
					&& Convert.ToString(curJump[0])!= "endif"
					)
				{						
					// Only a one-character difference is corrected for each entry.
					for (int j = i + 1 ; jumpPoints[j] != null ; j++)
					{
						//reducing the value
						Hashtable curJumpReduce = (Hashtable)jumpPoints[j];
						int trueJumpInc = Convert.ToInt32(curJumpReduce[2]);
						trueJumpInc += 1;
						curJumpReduce[2] = trueJumpInc;
					}
				}
			}		
		}

		/// <summary>
		/// Increase Higher Jumppoints values
		/// </summary>
		void IncreaseHigherJumpPoints(Hashtable jumpPoints)
		{
			int jumpPointsIncreaseNum = 0;
			for (int i = 0 ; jumpPoints[i] != null ;i++)
			{
				jumpPointsIncreaseNum = 0;
				//get a structure from tje jumppoints list
				Hashtable curStructure    = (Hashtable)jumpPoints[i];
				//get the reference to the structure
				int referencePoint = Convert.ToInt32(curStructure[3]);
				//get the hashtable of the reference structure
				Hashtable curStructureReference = (Hashtable)jumpPoints[referencePoint];

				//while because the while need to start testing again (REPETITION STRUCTURE)
				if ((string)curStructureReference[0] == "while")
					jumpPointsIncreaseNum = Convert.ToString(Convert.ToInt32(curStructureReference[2])-2).Length;
				else if ((string)curStructureReference[0] == "endif" || (string)curStructureReference[0] == "fimfuncao")
					jumpPointsIncreaseNum = Convert.ToString(Convert.ToInt32(curStructureReference[2])).Length;
				else
					jumpPointsIncreaseNum  = Convert.ToString(Convert.ToInt32(curStructureReference[2])-1).Length;

				jumpPointsIncreaseNum++;
				//set the length of the jump value of the current structure
				curStructure[4] = jumpPointsIncreaseNum;
				//if the structure is an endif or an endfunction, no point needs to increase his location... Only the actions inside (false test) need to resituate... but the in the case of the function, the return value also increase
				if ((string)curStructure[0] != "endif" && (string)curStructure[0] != "fimfuncao")
				{
					//greater increase the jump points on the higher jumppoints of the current loop
					for (int j = i + 1 ; jumpPoints[j] != null ; j++)
					{
						//get a structure from tje jumppoints list
						Hashtable increaseStructure    = (Hashtable)jumpPoints[j];
						//get the current index from the jump points
						int curIndex = Convert.ToInt32(increaseStructure[2]);
						//increases it
						curIndex += jumpPointsIncreaseNum;
						increaseStructure[2] = curIndex;
					}
				}
			}
		}

		/// <summary>
		///  Insert the reference for the jump false or jump structures (endif, endwhile, else)
		/// </summary>
		int InsertPOGRef(Hashtable jumpPoints,string jumpType,int RefJumperPoint )
		{
			if (jumpPoints.Count <= 0)
				return -1;
			
			//gets the last position
			int lastPosition = jumpPoints.Count-1;

			//ELSE
			if (jumpType == "else")
			{
				// Else links the nearest earlier "if" that is still unlinked, so a false test
				// jumps to just after the else.
				while (!((string)((Hashtable)jumpPoints[(lastPosition)])[0] == "if" && ((Hashtable)jumpPoints[lastPosition])[3] == null)) 
					lastPosition--;
				((Hashtable)jumpPoints[(lastPosition)])[3] = RefJumperPoint-1;		
			}

			//ENDIF
			if (jumpType == "endif")
			{
				// Endif closes a pending else if there is one, otherwise the pending if. The
				// endif's own [3] is then pointed back at that entry.
				while (!((string)((Hashtable)jumpPoints[(lastPosition)])[0] == "else" && ((Hashtable)jumpPoints[lastPosition])[3] == null)
						&& !((string)((Hashtable)jumpPoints[(lastPosition)])[0] == "if"	&& ((Hashtable)jumpPoints[lastPosition])[3] == null)) 
					lastPosition--;
				((Hashtable)jumpPoints[(lastPosition)])[3] = RefJumperPoint-1;
				((Hashtable)jumpPoints[(jumpPoints.Count - 1)])[3] = lastPosition;
			}

			//ENDWHILE OR BREAK POINT
			if (jumpType == "endwhile")
			{
				// Every break still pending inside the loop is pointed at the same endwhile as the
				// while itself.
				while (!((string)((Hashtable)jumpPoints[(lastPosition)])[0] == "while" && ((Hashtable)jumpPoints[lastPosition])[3] == null))
				{
					if ((string)((Hashtable)jumpPoints[(lastPosition)])[0] == "break" && ((Hashtable)jumpPoints[lastPosition])[3] == null)
					{
						((Hashtable)jumpPoints[(lastPosition)])[3] = RefJumperPoint-1;		
					}
					lastPosition--;
				}
				((Hashtable)jumpPoints[(lastPosition)])[3] = RefJumperPoint-1;				
				((Hashtable)jumpPoints[(jumpPoints.Count - 1)])[3] = lastPosition;
			}
			return -1;
		}

		/// <summary>
		/// Create a jump by POG Variation
		/// </summary>
		int CreateJumpPOG(System.Collections.Hashtable jumpPoints,string jumpType,int textPosition,string compiledSource)
		{
			int functionNumber = -1;
			//create the structure
			Hashtable tmpJump = new Hashtable();
			tmpJump[0] = jumpType ;
			tmpJump[2] = textPosition + 1;
			//its a structure created in a false jump, not in the main program structure
			tmpJump[6] = 0;

			//if it's to get the function number		
			if (jumpType == "funcao" || jumpType == "chamafuncao")
			{
				// Function opcodes are followed by the function number and a '\n', as written by
				// StartElement. The number is read up to that separator.
				functionNumber = Convert.ToInt32(GetPOGFunctionNumber(compiledSource,textPosition));
				tmpJump[5]	   = functionNumber;
			}

			//insert Description into the collection
			jumpPoints[jumpPoints.Count] = tmpJump;
			return jumpPoints.Count;
		}

		string GetPOGFunctionNumber(string compiledSource,int index)
		{
			//index corresponde para a funcao (funcao == 'l');
			string stringNum = "";
			index++;
			// If no '\n' follows the opcode, the index goes past the end of the text and an
			// exception is thrown.
			while (compiledSource[index] != '\n')
			{
				stringNum+=compiledSource[index];
				index++;	
			}	
			return stringNum;		
		}

		/// <summary>
		/// Insert function jump points
		/// </summary>
		void InsertFunctionJumpPoints(Hashtable jumpPoints)
		{
			//percorre a tabela de pulos
			for (int i=0;jumpPoints[i]!=null;i++)
			{
				Hashtable curJump = (Hashtable) jumpPoints[i];
				//achou a chamada de funcao
				if ((string)curJump[0] == "chamafuncao")
				{
					//variable to store the value
					int jumpVal=0;
					//get the number of the function
					jumpVal = GetJumpFunction(jumpPoints,i);
					curJump[1] = jumpVal;
					curJump[3] = jumpVal;
				}
			}
		}

		/// <summary>
		/// Get the retur position by the jump number
		/// </summary>
		int GetJumpFunction(Hashtable jumpPoints, int indexFunction)
		{
			Hashtable tabCall = (Hashtable)jumpPoints[indexFunction];
			//roda a tabela de pulos
			for (int i=0;jumpPoints[i]!=null;i++)
			{
				Hashtable curJump = (Hashtable) jumpPoints[i];
				//achou a definicao da funcao
				if ((string)curJump[5] == (string)tabCall[5] && (string)curJump[0] != "chamafuncao")
					return (int)curJump[2]-1;
			}		
			return 0;
		}
		
		/// <summary>
		/// Gets the TextFunction Number by the position passed to the method
		/// </summary>
		string GetFunctionNumber(string compiledSource,int index)
		{
			//index corresponde para a funcao (funcao == 'l');
			string stringNum = "";
			index++;
			while (compiledSource[index] != '\n')
			{
				stringNum+=compiledSource[index];
				index++;	
			}	
			return stringNum;		
		}

		/// <summary>
		/// Insert the jumpsPoints in to the main source
		/// </summary>
		string InsertJumpPoints(Hashtable jumpPoints, string compiledSource)
		{
			StringBuilder sb = new StringBuilder(compiledSource);
			for (int i = 0 ; jumpPoints[i] != null ; i++)
			{
				Hashtable curJump = (Hashtable)jumpPoints[i];
				//(inIndex)(FIM_VALUE)
				string atualFalseValue = Convert.ToString(curJump[1])+FIM_VALUE;
				sb.Insert((int)curJump[2],atualFalseValue);

			}
			return sb.ToString();
		}


		/// <summary>
		/// Increase the values of jump points after the insert
		/// </summary>
		/// <param name="jumpPoints"></param>
		void IncreasePointsByInsertsSize(Hashtable jumpPoints)
		{
			//increase just the false jump points
			for (int i = 0 ; jumpPoints[i] != null ; i++)
			{
				Hashtable curJump = (Hashtable)jumpPoints[i];
				
				int ipos		= (int)curJump[1];
				int posIndex	= (int)curJump[3];
				int posJump		= (int)curJump[4];
				//get the length of the value
				int posLenght =  Convert.ToString(posIndex).Length + 1;			
				//increase ipos
				int newPos = ipos + posLenght;
						
				//increase just the referenced points that are greater the the reference point
				if (posIndex > posJump)
				{
					curJump[1] = newPos;
				}
				CheckPoints(jumpPoints,i,posLenght);        
			}

			//increases just in the jump structures that have a larger number of characters
			for (int i = 0 ; jumpPoints[i] != null ; i++)
			{
				Hashtable curJump = (Hashtable)jumpPoints[i];
				
				int ipos		= (int)curJump[1];
				int iindex		= (int)curJump[2];
				int posIndex		= (int)curJump[3];
				int posJump		= (int)curJump[4];

				//insert the new value of the jump
				if (Convert.ToString(ipos).Length > Convert.ToString(posIndex).Length)
				{					
					curJump[1] = ipos + 1;
					//checks other points and increase its indexes if has more then 10 jump points
					CheckPointsAndCharsNumbers(jumpPoints,i);						
				}
				if (Convert.ToString(iindex).Length > Convert.ToString(posJump).Length)
				{
					curJump[2] = iindex+1;
					StackLog.SaveLog(" ");
					StackLog.SaveLog("**** NOVA VALIDACAO - ENTROU *****");
					StackLog.SaveLog("Jump Type [0]: "+curJump[0]);
					StackLog.SaveLog("Jump Point [1]:"+curJump[1]);
					StackLog.SaveLog("Insert Point [2]: "+curJump[2]);
					StackLog.SaveLog("Reference jump Point [3]: "+curJump[3]);
					StackLog.SaveLog("Reference Insert Point [4]: "+curJump[4]);
					StackLog.SaveLog("Function Number [5]: "+curJump[5]);
				}		
			}
		}

		/// <summary>
		/// Insert the jumppoints in to the precompiled source code
		/// </summary>
		void CheckPoints(Hashtable jumpPoints,int indexJump,int pointLength)
		{
			//gets the index of the current structure
			int posJump = (int)((Hashtable)jumpPoints[indexJump])[4];
			for (int i = 0; jumpPoints[i] != null ; i++)
			{
				//not the same structute
				if (i != indexJump)
				{
					Hashtable curJump = (Hashtable)jumpPoints[i];
					
					int ipos		= (int)curJump[1];
					int iindex		= (int)curJump[2];
					int posIndex	= (int)curJump[3];
					int posJump2    = (int)curJump[4];
					
						//increase the value if greater
						if (posJump2 > posJump)
						{
							curJump[2] = iindex + pointLength;
						}
						//increse the value if greater
						if (posIndex > posJump)
						{
							curJump[1] = ipos + pointLength;
						}
				}
			}
		}
		
		/// <summary>
		/// Insert the jumppoints in to the precompiled source code but also increases the number of chars from the value when necessary
		/// </summary>
		/// <param name="jumpPoints"></param>
		void CheckPointsAndCharsNumbers(Hashtable jumpPoints,int indexJump)
		{
			//gets the index of the current structure
			int posJump = (int)((Hashtable)jumpPoints[indexJump])[4];
			for (int i = 0; jumpPoints[i] != null ; i++)
			{
				//not the same value
				if (i != indexJump)
				{
					Hashtable curJump = (Hashtable)jumpPoints[i];
					
					int ipos		= (int)curJump[1];
					int iindex		= (int)curJump[2];
					int posIndex	= (int)curJump[3];
					int posJump2    = (int)curJump[4];
					int newPosition  = ipos + 1;

					//increase the value if greater
					if (posJump2 > posJump)
					{
						curJump[2] = iindex + 1;
					}
					//increse the value if greater
					if (posIndex > posJump)
					{
						curJump[1] = newPosition;
						if (Convert.ToString(newPosition).Length > Convert.ToString(ipos).Length)
						{
							curJump[1] = newPosition+1;
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Search for the instruction tag on the available instructions
		/// </summary>
		void PreencheTabelaParametros(string instructionName, ref string[] tabelaParametros, ref string[] configuracaoInstrucao, 
					                        XmlReader reader , bool isEndElement)
		{
			string outerXml="";
			string configuracao="";
			int InstructionNumber=0;
			
			string[] temp;
			
			if(!isEndElement)
			{
				// try to find the element in the xsd file
				try
				{
					// An element without a parameter list leaves outerXml empty, so it takes no
					// parameters.
					outerXml = ((XmlSchemaAppInfo)reader.SchemaInfo.SchemaElement.Annotation.Items[0]).Markup[0].OuterXml;
				}
				catch{}

				//Get the configuration string of the current instutrction and fills the configuracaoInstrucao vector
				configuracao = ((XmlSchemaAppInfo)reader.SchemaInfo.SchemaElement.Annotation.Items[1]).Markup[0].OuterXml;
				// Markup comes back escaped, so "<" and ">" are restored before the opcode is
				// used.
				configuracao = configuracao.Replace("&gt;",">");
				configuracao = configuracao.Replace("&lt;","<");
				configuracaoInstrucao = configuracao.Split(';');
			}
			else
			{
				//Get the configuration string of the current instutrction and fills the configuracaoInstrucao vector
				configuracao = ((XmlSchemaAppInfo)reader.SchemaInfo.SchemaElement.Annotation.Items[2]).Markup[0].OuterXml;
				configuracao = configuracao.Replace("&gt;",">");
				configuracao = configuracao.Replace("&lt;","<");
				configuracaoInstrucao = configuracao.Split(';');
				
			}

			//Checks if the actual instruction has any parameters
			if (outerXml!="")
			{
				temp = outerXml.Split(',');
				//For Parameters, fills a table where each position is a parameter for the actual instruction, and can be beginning from index Number 'InstructionNumber'
				foreach(string _xmlfragment  in temp)
				{
					//Searches the parameter
					reader.MoveToAttribute(_xmlfragment);
					//convert the \x00 to a byte value					
					tabelaParametros[InstructionNumber]=ConvertLiteralByteToByte(reader.Value);
					InstructionNumber++;
				}									
			}
		}
		
		/// <summary>
		/// This method converts a literal to a Byte value using the command \x (for example \x01 - the literal \x01 will be converted to byte 1)
		/// </summary>
		string ConvertLiteralByteToByte(string source)
		{
			int index=0;
			int nbyte=0;
			char[] literalSource;
			try
			{
				while (index != -1)
				{
					index = source.IndexOf(@"\x",index);
					if (index!=-1)
					{
						index++;
						nbyte++;
					}
				}
				int newsize=source.Length-nbyte*3;
				literalSource = new char[newsize];
				char[] literalNum = new char[2];
				int i=0;
				int iliteral=0;
				for (i=0; i < newsize;i++)
				{
					iliteral =source.IndexOf(@"\x");
					if (iliteral == 0)
					{
						if (source[iliteral] == '\\' && source[iliteral+1] == 'x')
						{
							literalNum[0]= source[iliteral+2];
							literalNum[1]= source[iliteral+3];

							string hexstring = Convert.ToString(literalNum[0])+
													Convert.ToString(literalNum[1]);
							byte byteNum = byte.Parse(hexstring, System.Globalization.NumberStyles.HexNumber); 
							source=source.Remove(iliteral,4);	
							literalSource[i] = (char)byteNum;
						}
					}
					else
					{
						literalSource[i] =source[0];
						source=source.Remove(0,1);
					}
				}
			}
			catch 
			{
				throw new XmlException("Erro no byte especificado na string", null, lineNumber, linePosition);
			}
			return new string(literalSource);
		}

		/// <summary>
		/// Search for the variable name in the variable table and return its index 
		/// </summary>
		/// <param name="_variable">Variable name</param>
		/// <param name="alocarSeNaoExistir">Indicate if is to instance the variable if not exists</param>
		/// <returns></returns>
		string FindSetVariable(string _variable,bool alocarSeNaoExistir, int type)
		{
			bool isImmediate	= false;
			bool isIndex		= false;
			bool isIndexVar     = false;
			string variableIndex = "";
			string compiledErr = "";
			//determines if is an immediate variable or address
			if (_variable[0]=='!')
			{	
				isImmediate = true;
				_variable =	_variable.Replace("!","");
			}
			//determines if is an indexed variable
			if (_variable.IndexOf('[')!=-1)
			{
				isIndex = true;				
				// For "name[index]" the text between the brackets becomes the index, and the name
				// is cut at '['.
				variableIndex = _variable.Substring(_variable.IndexOf('[')+1);
				variableIndex = variableIndex.Remove(variableIndex.Length-1);
				_variable = _variable.Remove(_variable.IndexOf('['));
				
				//determines if is an variable directly (pointer)
				if (variableIndex[0] == '$')
				{			
					isIndexVar = true;
					// An index written as "$(var)" has its "$(" and ")" stripped, and the variable
					// is looked up without being allocated, so it must already be declared.
					variableIndex = variableIndex.Remove(0,2);
					variableIndex = variableIndex.Remove(variableIndex.Length-1);
					variableIndex  = FindSetVariable(variableIndex,false, type);
				}			
			}

			for (int i=1; i < NUMEROVARIAVEIS; i++)
			{
				if (TAB_VARIAVEIS[i]==_variable)
				{
					// Encodings: "i", "i. idx", "i.&idx", "i.$ idx" or "i.$&idx", where the '$'
					// forms use an index held in another variable.
					if (!isIndex)
						return i.ToString();
					else
						if (isIndexVar)
							if (!isImmediate)
								return i.ToString()+".$ "+variableIndex;
							else
								return i.ToString()+".$&"+variableIndex;
						else
							if (!isImmediate)
								return i.ToString()+". "+variableIndex;
							else
								return i.ToString()+".&"+variableIndex;
				}
				else if ((alocarSeNaoExistir) && (TAB_VARIAVEIS[i]==null) )
				{
					TAB_VARIAVEIS[i]=_variable;
					if (type == 0)
						numVariablesInteger++;
					if (type == 1)
					{
						if (numVariablesString<MAXNUMEROVARIAVEISSTRING)
						{	
							numVariablesString++;
						}
						else
						{
							compiledErr="Max number of variables string exceeded in the variable '{0}'! (Int:{1} String:{2} Total:{3} of {4})";
							compiledErr=string.Format(compiledErr,_variable,numVariablesInteger,numVariablesString,numVariablesInteger+numVariablesString,NUMEROVARIAVEIS-1);
							throw new XmlException(compiledErr, null, lineNumber, linePosition);
						}
					}
					return i.ToString();
				}
			}
			// A full table means the limit was reached. Otherwise the name was simply not
			// declared.
			if (TAB_VARIAVEIS[NUMEROVARIAVEIS-1]!=null)
			{
				compiledErr="Max number of variables exceeded in the variable '{0}'! (Int:{1} String:{2} Total:{3} of {4})";
				compiledErr=string.Format(compiledErr,_variable,numVariablesInteger,numVariablesString,numVariablesInteger+numVariablesString,NUMEROVARIAVEIS-1);
			}
			else
			{
				if (language == "pt-br")
					compiledErr=string.Format("Váriavel {0} não declarada!",_variable);
				else if (language == "en")
					compiledErr=string.Format("Variable {0} not declared!",_variable);
			}
			//throw the exception
			throw new XmlException(compiledErr, null, lineNumber, linePosition);
		}

		/// <summary>
		/// Search for the function name in the function table and return its index 
		/// </summary>
		/// <param name="_function"></param>
		/// <returns></returns>
		int FindSetFunction(string _function)
		{
			for (int i=1; i < NUMEROFUNCOES; i++)
			{
				if (TAB_FUNCTIONS[i]==_function)
				{
					return i;
				}
				else if (TAB_FUNCTIONS[i]==null)
				{
					TAB_FUNCTIONS[i]=_function;
					numFunctions++;
					return i;
				}
			}
			string compiledErr = "";
			if (TAB_FUNCTIONS[NUMEROFUNCOES-1]!=null)
				compiledErr=string.Format("Max number of functions exceeded in the function '{0}'! ( Total:{1} of {2})",_function,numFunctions,NUMEROFUNCOES-1);
			throw new XmlException(compiledErr, null, lineNumber, linePosition);
		}

		/// <summary>
		/// Set the information of the current instruction, like the Byte value of the instruction
		/// </summary>
		void SetByteCodeInstrucao(ref bool flagFunction, ref bool declaracaoVariavel, string[] configuracaoInstrucao)
		{
			declaracaoVariavel = Convert.ToBoolean(configuracaoInstrucao[3]);
			flagFunction = Convert.ToBoolean(configuracaoInstrucao[2]);
			bool flagLiteral   = Convert.ToBoolean(configuracaoInstrucao[1]);
			// A single-character opcode is used as it is. A longer one written as "\xHH" is
			// converted into its character.
			if (configuracaoInstrucao[0].Length!= 1)
			{
				if (configuracaoInstrucao[0][0] == '\\' && configuracaoInstrucao[0][1] == 'x')
				{
					configuracaoInstrucao[0] = this.ConvertLiteralByteToByte(configuracaoInstrucao[0]);
				}
			}
			//determines if is literal, otherwise appends to actual COMP_SOURCE
			if (flagLiteral)
			{
				COMP_SOURCE.AppendFormat("{0}{1}",ASPAS,configuracaoInstrucao[0]);
			}
			else
			{
				COMP_SOURCE.AppendFormat("{0}{1}{2}{3}",ASPAS,configuracaoInstrucao[0],ASPAS,WHITE_SPACE);
			}
		}

		/// <summary>
		///  Append the XMLFragment to the actual COMP_SOURCE.
		/// </summary>
		/// <param name="_elemento"></param>
		/// <param name="_val_attrib"></param>
		/// <param name="configuracaoInstrucao"></param>
		void StartElement(string _elemento, string[] _val_attrib, string[] configuracaoInstrucao)
		{
			bool flagFunction=false, alocarSeNaoExistir = true, declaracaoVariavel=false;
			int countPar =0;
			int tipoVariavel = -1;
			//Set information of the current instruction, like the byte value of the instruction
			SetByteCodeInstrucao(ref flagFunction, ref declaracaoVariavel, configuracaoInstrucao);
			//function defines type of variable int (0) or string (1) - this variables types are onlu used by function params
			if (configuracaoInstrucao[0] == "m")
			{
				tipoVariavel = 0;
			}
			if (configuracaoInstrucao[0] == ">")
			{
				tipoVariavel = 1;
			}
			//If the parameter table is iqual or greater than 1
			if (_val_attrib.Length>0)
			{
				bool isIndexVar = false;
				//Iterates the parameter table
				foreach(string par in _val_attrib)
				{
					bool varInMemory = false;
					string Par = par;
					//Check if the parameter is a variable by its notation
					if (par.Length>=4)
					{
						// A parameter of the form "$(name)" refers to a variable and is replaced
						// by its index. The length check makes sure there is a name inside.
						if (par[0] == '$' && par[1] == '(' && par[par.Length -1] == ')')
						{
							Par = par.Remove(0,2);
							Par = Par.Remove(Par.Length-1);
							varInMemory = true;
						}
					}

					//if this parameter is not the first parameter and is a variable definition command, forces alocation and search variable type
					if (declaracaoVariavel && countPar > 0)
					{
						varInMemory = true;
						isIndexVar = true;
					}
					
					//if is a first parameter
					if (countPar == 0)
					{
						//Doesn't search for any varibles, only aloc if is a variable definition just put the instruction
						if (!varInMemory)
						{
							//Insert the function number
							if (flagFunction)
							{
								// For function opcodes the first parameter is a function name,
								// which is replaced by its number. GetPOGFunctionNumber later
								// reads this number back.
								COMP_SOURCE.AppendFormat("{0}{1}{2}{3}{4}",this.FindSetFunction(par),ASPAS,WHITE_SPACE,FIM_VALUE,WHITE_SPACE);
							}
							else
							{
								COMP_SOURCE.AppendFormat("{0}{1}{2}{3}{4}",par,ASPAS,WHITE_SPACE,FIM_VALUE,WHITE_SPACE);
							}
						}
						//Search only for the variable, allocat it if is a variable definition (instruction m), and put the instruction
						else if (!isIndexVar)
						{
							COMP_SOURCE.AppendFormat("$({0}){1}{2}{3}{4}",this.FindSetVariable(Par, isIndexVar,tipoVariavel),ASPAS,WHITE_SPACE,FIM_VALUE,WHITE_SPACE);
						}
						//Search only for the variable, allocate it if is a variable definition (instruction m),force the searching of which type of variable it is).
						else 
						{
							COMP_SOURCE.AppendFormat("{0}{1}{2}{3}{4}",this.FindSetVariable(Par, isIndexVar, tipoVariavel),ASPAS,WHITE_SPACE,FIM_VALUE,WHITE_SPACE);
						}
					}
					else
					{
						//Doesn't search for any varibles, only aloc if is a variable definition just put the instruction
						if (!varInMemory)
						{
							//Insert the function number
							if (flagFunction)
							{
								COMP_SOURCE.AppendFormat("{0}{1}{2}{3}{4}{5}",ASPAS,this.FindSetFunction(par),ASPAS,WHITE_SPACE,FIM_VALUE,WHITE_SPACE);
							}
							else
							{
								COMP_SOURCE.AppendFormat("{0}{1}{2}{3}{4}{5}",ASPAS,par,ASPAS,WHITE_SPACE,FIM_VALUE,WHITE_SPACE);
							}
						}
						//Search only for the variable, allocat it if is a variable definition (instruction m), and put the instruction
						else if (!isIndexVar)
						{
							COMP_SOURCE.AppendFormat("{0}$({1}){2}{3}{4}{5}",ASPAS,this.FindSetVariable(Par, isIndexVar,tipoVariavel),ASPAS,WHITE_SPACE,FIM_VALUE,WHITE_SPACE);
						}
						//Search only for the variable, allocat it if is a variable definition (instruction m),force the searching o which type of variable it is).
						else 
						{
							COMP_SOURCE.AppendFormat("{0}{1}{2}{3}{4}{5}",ASPAS,this.FindSetVariable(Par, isIndexVar, tipoVariavel),ASPAS,WHITE_SPACE,FIM_VALUE,WHITE_SPACE);
						}
					}

					//Increments the countPar number
					countPar++;
				}
			}				
			// alocarSeNaoExistir is never changed in this method, so "\r" is always written.
			if (alocarSeNaoExistir)
			{		
				COMP_SOURCE.AppendFormat("{0}{1}",this.FIM_COMANDO,WHITE_SPACE);
			}
		}

		/// <summary>
		/// Open a file and store each line in a String Array.
		/// </summary>
		/// <param name="filename">String Array os File</param>
		public string [] OpenFileArray(String filename)
		{
			return OpenFileArray(filename,null);
		}
	    /// <summary>
		/// Open a file and store each line in a String Array.
		/// </summary>
		/// <param name="filename">Filename</param>
		/// <param name="_rstr">Stream that takes the TextReader</param>
		/// <returns>String Array os File</returns>
        public string [] OpenFileArray(String filename,System.IO.Stream _rstr)
		{

			string [] Aux=new string[UInt16.MaxValue];
			FileInfo myfile =null;			
			StreamReader newreader=null;
			if (_rstr==null)
			{
				myfile = new FileInfo(filename);
				newreader= myfile.OpenText();
			}
			else
			{
				newreader = new StreamReader(_rstr);
			}
			int i=0;
			if (newreader!=null)
			{
				i=0;
				Aux[i++] = newreader.ReadLine();
				while (Aux[i-1] != null)
				{
					Aux[i++] = newreader.ReadLine();
					if (i >= UInt16.MaxValue+1)
						break;
				}
				newreader.Close();
				string [] Result=new string[i];
				for (int j=0;j<i;j++)
					Result[j]=Aux[j];
				return Result;
			}
			else
			{
				return Aux;
			}
						
		}
		/// <summary>
		/// Open a file and store each line in a string
		/// </summary>
		/// <param name="filename">Filename</param>
		/// <returns></returns>
		public string OpenFileString(String filename)
		{
			return OpenFileString(filename, null);
		}
		/// <summary>
		/// Open a file and store each line in a string
		/// </summary>
		/// <param name="filename">Filename</param>
		/// <param name="s">Stream that takes the TextReader</param>
		/// <returns></returns>
		public string OpenFileString(String filename, System.IO.Stream s)
		{
			FileInfo myfile =null;			
			StreamReader newreader=null;
			string [] Aux=new string[UInt16.MaxValue];
			StringBuilder commandFile = new StringBuilder();
			if (s==null)
			{
				myfile = new FileInfo(filename);
				newreader= myfile.OpenText();
			}
			else
			{
				newreader = new StreamReader(s);
			}

			int i=0;
			if (newreader!=null)
			{
				i=0;
				Aux[i++] = newreader.ReadLine();
				while (Aux[i-1] != null)
				{
					Aux[i++] = newreader.ReadLine();
					if (i >= UInt16.MaxValue+1)
						break;
				}
				newreader.Close();
				for (int j=0;j<i;j++)
					commandFile.AppendFormat("{0}{1}",Aux[j],Environment.NewLine);
				return commandFile.ToString();
			}
			else
			{
				return commandFile.ToString();
			}
		}
		
		/// <summary>
		/// Analises the pages in the POSXML aplication
		/// </summary>
		/// <param name="caminhoApp">Directory of the aplication</param>
		/// <param name="tags">String to store the Page Names</param>
		/// <returns></returns>
		public int AnalisaTagsPosXML(string caminhoApp, ref string tags) 
		{
			XmlDocument docPos = new XmlDocument();
			docPos.XmlResolver = null;
			// Loading fails if the file is not well-formed XML. The document is not validated
			// against the schema here.
			docPos.Load(caminhoApp);
			int nPages=0;

			XmlNamespaceManager nsmgr = new XmlNamespaceManager(docPos.NameTable);
			nsmgr.AddNamespace("posxml", "http://tempuri.org/posxml.xsd");
			string descendantNodes = "";
			if (language == "pt-br")
				descendantNodes = "posxml:pagina";
			else if (language == "en")
				descendantNodes = "posxml:page";
			foreach (XmlElement node in docPos.DocumentElement.SelectNodes(descendantNodes,nsmgr))
			{
				if (language == "pt-br")
					tags = tags + node.Attributes["nome"].Value +",";
				else if (language == "en")
					tags = tags + node.Attributes["name"].Value +",";
				nPages++;
			}
			//cut the last virgula
			if (nPages > 0)
				tags = tags.Remove(tags.Length-1);
			return nPages;
		}
				
		/// <summary>
		/// Open a entire aplication string and returns only one part of the aplication.
		/// </summary>
		/// <param name="filename">File of the entire aplication</param>
		/// <param name="tag">Subaplication tag</param>
		/// <returns>The subaplication</returns>
		public string OpenAplicativo(String filename, String tag) 
		{
			string AplText = OpenFileString(filename);
			string selectedPage ="";
			string pageTag="";
			string finalTag="";

			if (language == "pt-br")
			{
				// The opening tag must match the text exactly, with this attribute and spacing.
				pageTag  = "<pagina nome=\""+tag+"\">";
				finalTag = "</pagina>";
			}
			else if (language == "en")
			{
				pageTag  = "<page name=\""+tag+"\">";
				finalTag = "</page>";
			}
			try
			{
				// If the tag is not found, IndexOf returns -1 and Remove throws, so an unknown
				// page returns an empty string.
				int init = AplText.IndexOf(pageTag, 0);
				selectedPage = AplText.Remove(0,init);
				int fim = selectedPage.IndexOf(finalTag, 0) + (finalTag).Length;
				selectedPage = selectedPage.Remove(fim,selectedPage.Length-fim);
			}
			catch
			{
				return "";
			}
			return selectedPage;
		}

        /// <summary>
        /// Save a Data Array
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="MyString"></param>
        public void SaveDataArray(String filename,
                            String [] MyString)
		{
			StreamWriter SaveFile = new StreamWriter(filename, false, System.Text.Encoding.Unicode);
			foreach (string s in MyString)
				SaveFile.WriteLine(s);
			SaveFile.Close();
		}

		/// <summary>
		/// Save a Data String (text)
		/// </summary>
		/// <param name="filename">Filename</param>
		/// <param name="MyString">Data to be saved</param>
		public void SaveDataString(String filename, String MyString )
		{
			StreamWriter SaveFile = new StreamWriter(filename, false, System.Text.Encoding.Unicode);
			SaveFile.Write(MyString);
			SaveFile.Close();
		}
		
		/// <summary>
		/// Save a Data String (text)
		/// </summary>
		/// <param name="filename">Filename</param>
		/// <param name="MyString">Data to be saved</param>
		/// <param name="encoding">System.Text.Encoding Type</param>
		public void SaveDataString(String filename, String MyString, System.Text.Encoding encoding)
		{
			StreamWriter SaveFile = new StreamWriter(filename, false, encoding);
			SaveFile.Write(MyString);
			SaveFile.Close();
		}
		/// <summary>
		/// Save an array of bytes to file
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="Data"></param>
		public void SaveByteArray(string filename,string Data)
		{
			// Each character is cut down to its low byte. Text built by ConvertLiteralByteToByte
			// holds codes from 0 to 255, so those characters keep their value.
			byte[] _data = new byte[Data.ToCharArray().Length];
			int i=0;
			foreach (char s in Data.ToCharArray())
			{
				_data[i] = (byte)s;
				i++;
			}
			using (FileStream str = new FileStream(filename,FileMode.Create))
			{
				using(BinaryWriter writer = new BinaryWriter(str))
				{
					writer.Write(_data);
					writer.Close();
				}
			}
		}
		//--------------------------------------
        #endregion
	

		public string InstrucoesPosXMLAutoComplete()
		{
			return "" ;
		}

		/// <summary>
		/// Translate the current aplication XML to the new aplication
		/// </summary>
		/// <returns></returns>
		public string TranslateApplication(string xmlSource,string sourceSchemaPath, string newSchemaPath)
		{
			XmlTextReader reader=null;
			StringReader sr = null;

			StringBuilder sbXml = new StringBuilder();
			//creating the m_schema reader, source reader 
			sr = new StringReader(OpenFileString(sourceSchemaPath));
			reader = new XmlTextReader(sr);

			XmlReaderSettings settings = new XmlReaderSettings();
			// Add the schema to the reader.	
			settings.CloseInput = true;
			settings.IgnoreComments = false;
			settings.Schemas.Add(null, reader); 
			settings.ValidationType = ValidationType.Schema;
			settings.ValidationFlags = XmlSchemaValidationFlags.ProcessSchemaLocation;
			
			StringReader sr_f_source = new StringReader(xmlSource);
			XmlTextReader reader_f_source = new XmlTextReader(sr_f_source);
			reader_f_source.XmlResolver = null;
			XmlReader source = XmlReader.Create(reader_f_source, settings);

			XPathDocument m_schema = new XPathDocument(newSchemaPath);
			XPathNavigator navigator = m_schema.CreateNavigator();
			
			//reader for the new schema - getting some information about the names
			StringReader sr_f_schema = new StringReader(OpenFileString(newSchemaPath));
			XmlReader xmlReaderS = XmlReader.Create(sr_f_schema);
			int ieschema =0;
			// The first three distinct "name" attribute values in each schema are taken to be the
			// root element, the page element and the page name attribute, in that order.
			string[] elementos_s = new string[3];
			while (xmlReaderS.Read())
			{
				if(xmlReaderS.AttributeCount>0)
				{
					xmlReaderS.MoveToAttribute(0);
					if (xmlReaderS.Name == "name")
					{
						if (elementos_s[(ieschema == 0)?0:ieschema-1] != xmlReaderS.Value)
						{
							elementos_s[ieschema++] = xmlReaderS.Value;
							if (ieschema >2)
								break;
						}
					}
				}
			}

			
			//reader for the old schema - getting some information about the names
			sr_f_schema = new StringReader(OpenFileString(sourceSchemaPath));
			xmlReaderS = XmlReader.Create(sr_f_schema);
			ieschema =0;
			string[] elementos_sO = new string[3];
			while (xmlReaderS.Read())
			{
				if(xmlReaderS.AttributeCount>0)
				{
					xmlReaderS.MoveToAttribute(0);
					if (xmlReaderS.Name == "name")
					{
						if (elementos_sO[(ieschema == 0)?0:ieschema-1] != xmlReaderS.Value)
						{
							elementos_sO[ieschema++] = xmlReaderS.Value;
							if (ieschema >2)
								break;
						}
					}
				}
			}

			while (source.Read())
			{
				string tmpOutput = "";
				string _childConf = "";
				string _outerXml = "";
				string _newChildConf = "";
				string _newOuterXml = "";
				//elements are read from the source xml
				switch (source.NodeType)
				{
					case XmlNodeType.Element:
						//get the value of the 
						if (source.Name == elementos_sO[0])
						{
							sbXml.Append(string.Format("<{0} xmlns=\"{1}\">",elementos_s[0],source.NamespaceURI));						
						}
						else if (source.Name == elementos_sO[1])
						{
							source.MoveToAttribute(0);
							sbXml.Append(string.Format("<{0} {1}=\"{2}\">",elementos_s[1],elementos_s[2],this.ReplaceReservedXmlCharacters(source.Value)));						
						}
						else
						{							
							try
							{
								_childConf = ((XmlSchemaAppInfo)source.SchemaInfo.SchemaElement.Annotation.Items[0]).Markup[0].OuterXml;
							}
							catch{}
							// Elements are matched between the schemas by their start-element
							// settings, annotation item 1. Once matched, attributes are renamed by
							// their position in the two parameter lists.
							_outerXml = ((XmlSchemaAppInfo)source.SchemaInfo.SchemaElement.Annotation.Items[1]).Markup[0].OuterXml;

							navigator.MoveToRoot();
							navigator.MoveToFollowing("group","http://www.w3.org/2001/XMLSchema");
							
							
							//find the element in the xsd of the new version and the xml reference
							while (navigator.MoveToFollowing("element","http://www.w3.org/2001/XMLSchema"))
							{
								
								//gets the name
								navigator.MoveToFirstAttribute();
								tmpOutput = navigator.Value;
								//gets the annotations
								navigator.MoveToFollowing("appinfo", "http://www.w3.org/2001/XMLSchema");
								_newChildConf = navigator.InnerXml;
								navigator.MoveToNext();
								navigator.MoveToNext();
								_newOuterXml = navigator.InnerXml;
								//if the new _outerXml is equal the _outerXml obtained from the current element, break, becouse the desired element was found
								if (_newOuterXml == _outerXml)
									break;
							}

							// An element with no counterpart in the new schema stops the translation.
							if (_newOuterXml != _outerXml)
								throw new XmlException(string.Format(language == "pt-br" ? "Elemento {0} sem correspondente no novo esquema!" : "Element {0} has no counterpart in the new schema!", source.Name), null, ((IXmlLineInfo)source).LineNumber, ((IXmlLineInfo)source).LinePosition);
							if (_childConf!="")
							{
								sbXml.Append(string.Format("<{0} ",tmpOutput));
								
								string[] attributes	= _childConf.Split(',');
								string[] attributesValue = _newChildConf.Split(',');
								for (int i=0; i < attributes.Length;i++)
								{															
									source.MoveToAttribute(attributes[i]);	
									sbXml.Append(string.Format("{0}=\"{1}\" ",attributesValue[i],this.ReplaceReservedXmlCharacters(source.Value)));						
								}

								// Opcodes I, V and l open a block with children, so their tag is
								// left open. Every other instruction is written as an empty
								// element.
								if (_outerXml.Split(';')[0] == "I" || _outerXml.Split(';')[0] == "V" || _outerXml.Split(';')[0] == "l")
								{
									sbXml.Append(">");									
									// continue goes to the next node, which also skips the "/>"
									// below.
									continue;
								}
								sbXml.Append("/>");
							}
							else
							{
								sbXml.Append(string.Format("<{0} />",tmpOutput));								
							}
						}
						break;
					case XmlNodeType.EndElement:
						if (source.Name == elementos_sO[0])
						{
							sbXml.Append(string.Format("</{0}>",elementos_s[0]));
							continue;
						}
						else if (source.Name == elementos_sO[1])
						{
							sbXml.Append(string.Format("</{0}>",elementos_s[1]));
							continue;
						}
						try
						{
							_childConf = ((XmlSchemaAppInfo)source.SchemaInfo.SchemaElement.Annotation.Items[0]).Markup[0].OuterXml;
						}
						catch{}

						_outerXml = ((XmlSchemaAppInfo)source.SchemaInfo.SchemaElement.Annotation.Items[1]).Markup[0].OuterXml;
						
						navigator.MoveToRoot();
						navigator.MoveToFollowing("group","http://www.w3.org/2001/XMLSchema");
							
							
						//find the element in the xsd of the new version and the xml reference
						while (navigator.MoveToFollowing("element","http://www.w3.org/2001/XMLSchema"))
						{
							//gets the name
							navigator.MoveToFirstAttribute();
							tmpOutput = navigator.Value;
							//gets the annotations
							navigator.MoveToFollowing("appinfo", "http://www.w3.org/2001/XMLSchema");
							_newChildConf = navigator.InnerXml;
							navigator.MoveToNext();
							navigator.MoveToNext();
							_newOuterXml = navigator.InnerXml;
							//if the new _outerXml is equal the _outerXml obtained from the current element, break, becouse the desired element was found
							if (_newOuterXml == _outerXml)
								break;
						}

						sbXml.Append(string.Format("</{0}>",tmpOutput));
						break;
					// The translation is saved as UTF-8, so the declaration names that encoding.
					case XmlNodeType.XmlDeclaration:
						sbXml.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
						break;
					case XmlNodeType.Comment:
						sbXml.Append(string.Format("<!-- {0} -->",source.Value));						
						break;
					default:
					{
						sbXml.Append(source.Value);
						break;
					}
				}

			}					
			return sbXml.ToString();
		}

		public string ReplaceReservedXmlCharacters(string source)
		{
			string _s = source;
			// "&" must be replaced first, or the "&" in the entities added after it would be
			// escaped again.
			_s = _s.Replace("&","&amp;");
			_s = _s.Replace("<","&lt;");
			_s = _s.Replace(">","&gt;");
			_s = _s.Replace("'","&apos;");
			_s = _s.Replace("\"","&quot;");
			return _s;
		}

	}
}
