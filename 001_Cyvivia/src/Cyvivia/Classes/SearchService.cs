/*
 * Keeps an in-memory Lucene.Net full-text index of screens. SearchEngine owns the RAMDirectory and
 * a per-field analyzer. Indexer writes documents with template, tag, screen-text and screen-index
 * fields, and Query parses user text across the template, tag and screen fields. Open must come
 * before AddScreen and AddScreenData, which use its shared writer, and Close disposes that writer.
 * RemoveScreen and Update open their own append-mode writers keyed on the screen-index term, and
 * everything is lost once Shutdown disposes the directory.
 */
using Cyvivia.ViewModels;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Store;
using System;
using System.Collections.Generic;
using log4net;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Util;
using Lucene.Net.Search;
using Lucene.Net.Index;
using System.Text;
using Lucene.Net.Documents;

namespace Cyvivia.Classes;
public class SearchEngine
{
    public Analyzer Analyzer { get; private set; }
    public Lucene.Net.Store.Directory Directory { get; private set; }

    public SearchEngine()
    {
        // The screen field uses CustomAnalyzer; every other field, including the parser's empty
        // default field, splits on whitespace and lowercases.
        Analyzer = new PerFieldAnalyzerWrapper(new IdAnalyzer(),
            new Dictionary<string, Analyzer> { { Indexer.FieldName.Screen, new CustomAnalyzer() } });
        Directory = new RAMDirectory();
    }

    public void Shutdown()
    {
        Directory.Dispose();
    }

    /// <summary>
    /// Returns the tokens joined by single spaces; IdAnalyzer, for example, turns "Ship TO  Dock"
    /// into "ship to dock".
    /// </summary>
    public static string AnalyzeText(Analyzer analyzer, string fieldName, string text)
    {               
        using var stream = analyzer.GetTokenStream(fieldName, new System.IO.StringReader(text));
        var attr = stream.GetAttribute<Lucene.Net.Analysis.TokenAttributes.ICharTermAttribute>();
        StringBuilder sb = new StringBuilder();
        // The stream must be reset before the first token.
        stream.Reset();
        while(stream.IncrementToken())
        {
            var term = attr.ToString();
            if(sb.Length > 0)
            {
                sb.Append(' ');
            }
            sb.Append(term);
        }            
        return sb.ToString();
    }
}

public class IdAnalyzer : Analyzer
{
    protected override TokenStreamComponents CreateComponents(string fieldName, System.IO.TextReader reader)
    {
        // Splits only on whitespace, so "A-1 b" yields the tokens "a-1" and "b" after lowercasing.
        var tokenizer = new WhitespaceTokenizer(LuceneVersion.LUCENE_48, reader);
        return new TokenStreamComponents(tokenizer, new LowerCaseFilter(LuceneVersion.LUCENE_48, tokenizer));
    }
}

public class CustomAnalyzer : Analyzer
{
    protected override TokenStreamComponents CreateComponents(string fieldName, System.IO.TextReader reader)
    {
        // Tokenizing is left entirely to MyTokenStream, with no filters added.
        return new TokenStreamComponents(new MyTokenStream(reader));
    }
}

public class Indexer
{
    private SearchEngine engine;
    IndexWriter indexWriter;
    /// <summary>
    /// ScreenIndex is the key that RemoveScreen and Update match on.
    /// </summary>
    public class FieldName
    {
        public const string Template = "template";
        public const string Tag = "tag";
        public const string Screen = "screen";
        public const string ScreenIndex = "ScreenIndex";
    }
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger("velocity.search.Index");

    /// <summary>
    /// A reused buffer; each user clears it first, so its contents last only until the next call.
    /// </summary>
    StringBuilder stringBuilder = new StringBuilder();

    public Indexer(SearchEngine engine)
    {
        this.engine = engine;
    }

    public void Open()
    {
        // CREATE mode empties any index already in the directory.
        indexWriter = new IndexWriter(engine.Directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, engine.Analyzer) { OpenMode = OpenMode.CREATE });
    }

    public void Close()
    {
        indexWriter.Dispose();
        stringBuilder = null;
    }

    public void AddScreen(string templateName, string tags, string screenText, int screenIndex)
    {
        Document doc = BuildDocument(templateName, tags, screenText, screenIndex.ToString());
        indexWriter.AddDocument(doc);
    }
    
    public void AddScreen(ScreensListViewModel.ScreenListInfo screenInfo)
    {
        Document doc = BuildDocument(screenInfo);
        indexWriter.AddDocument(doc);
    }

    public void RemoveScreen(ScreensListViewModel.ScreenListInfo screenInfo)
    {
        // APPEND mode keeps the existing documents; every document whose ScreenIndex equals the
        // position is deleted and the change is committed.
        IndexWriter indexWriter = new IndexWriter(engine.Directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, engine.Analyzer) { OpenMode = OpenMode.APPEND });
        using (indexWriter)
        {
            var screenPosition = System.Convert.ToString(screenInfo.Position);
            // This is an exact match because the field is not analyzed; for example, Position 3
            // matches the term "3".
            TermQuery query = new TermQuery(new Term(FieldName.ScreenIndex, screenPosition));
            indexWriter.DeleteDocuments(query);
            indexWriter.Commit();
        }
    }

    internal Document BuildDocument(ScreensListViewModel.ScreenListInfo screenInfo)
    {
        var screenData = screenInfo.Screen;
        var reader = new Dorvoza.Screen.ScreenReader(screenData);

        stringBuilder.Clear();
        // Tags are joined by spaces; ["a","b"] becomes "a b".
        foreach (var tag in screenData.Tags)
        {
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append(' ');
            }
            stringBuilder.Append(tag);
        }

        var tags = stringBuilder.ToString();

        stringBuilder.Clear();

        for (int row = 0; row < screenData.ScreenRows; ++row)
        {
            // Rows are 1-based and read from column 1; the screen text is all rows joined by
            // spaces.
            string text = reader.GetText(new Dorvoza.Screen.ScreenLocation(row + 1, 1),false);
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append(' ');
            }
            stringBuilder.Append(text);
        }
        var screenText = stringBuilder.ToString();

        return BuildDocument(screenInfo.TemplateName, tags, screenText, System.Convert.ToString(screenInfo.Position));
    }

    internal Document BuildDocument(string templateName, string tags, string screenText, string screenIndex)
    {
        Document doc = new Document();
        // Empty values add no field, while ScreenIndex is always added.
        if (!string.IsNullOrEmpty(templateName))
        {
            // Analyzed without norms, so field length does not affect scoring.
            doc.Add(new Field(FieldName.Template, templateName, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
        }                                    

        if (!string.IsNullOrEmpty(tags))
        {
            doc.Add(new Field(FieldName.Tag, tags, Field.Store.YES, Field.Index.ANALYZED));
        }

        if (!string.IsNullOrEmpty(screenText))
        {
            doc.Add(new Field(FieldName.Screen, screenText, Field.Store.YES, Field.Index.ANALYZED));
        }

        // Stored verbatim and not tokenized, which lets a TermQuery on the position string match
        // it exactly.
        doc.Add(new Field(FieldName.ScreenIndex, screenIndex, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));

        return doc;
    }

    public void AddScreenData(string templateName, string tags, Dorvoza.Screen.IScreenData screenData)
    {
        var reader = new Dorvoza.Screen.ScreenReader(screenData);
        
        stringBuilder.Clear();
        for (int row = 0; row < screenData.ScreenRows; ++row)
        {
            string text = reader.GetText(new Dorvoza.Screen.ScreenLocation(row + 1, 1),false);
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append(' ');
            }
            stringBuilder.Append(text);
        }
        var screenText = stringBuilder.ToString();

        // Always passes index 0, so every document added this way has ScreenIndex "0".
        AddScreen(templateName, tags, screenText, 0);
    }

    /// <summary>
    /// Appends tokens to the caller's builder without clearing it, putting a space before each
    /// token when the builder is not empty.
    /// </summary>
    public static void TokenizeString(Analyzer analyzer, string s, StringBuilder builder)
    {
        var reader = new System.IO.StringReader(s);
        using (var ts = analyzer.GetTokenStream(null, reader))
        {
            ts.Reset();
            while (ts.IncrementToken())
            {
                var termAtt = ts.GetAttribute<Lucene.Net.Analysis.TokenAttributes.ICharTermAttribute>();
                if (termAtt != null)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(' ');
                    }
                    builder.Append(termAtt.ToString());
                }
            }
            ts.End();
        }
    }

    /// <summary>
    /// Joins the items with spaces; ["a","b","c"] gives "a b c", and an empty list gives "".
    /// </summary>
    public string Composite(IEnumerable<string> list)
    {
        stringBuilder.Clear();
        foreach (var item in list)
        {
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append(' ');
            }
            stringBuilder.Append(item);
        }
        var result = stringBuilder.ToString();
        return stringBuilder.ToString();
    }

    public void Update(ScreensListViewModel.ScreenListInfo screenInfo)
    {
        using (new WaitCursor())
        {
            // Polls every 100 ms under a wait cursor until no writer holds the index lock, for
            // example until the writer from Open is closed.
            while (IndexWriter.IsLocked(engine.Directory))
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        using (IndexWriter writer = new IndexWriter(engine.Directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, engine.Analyzer) { OpenMode = OpenMode.APPEND }))
        {
            var scrIndex = Convert.ToString(screenInfo.Position);
            Term term = new Term(FieldName.ScreenIndex, scrIndex);
            Document document = BuildDocument(screenInfo);
            // UpdateDocument deletes the documents matching the term and adds the new one as one
            // operation.
            writer.UpdateDocument(term, document);
            writer.Commit();
        }
    }
}

public class Query
{
    private SearchEngine engine;
    private Analyzer analyzer;
    private static readonly ILog log = LogManager.GetLogger("velocity.search.Query");

    /// <summary>
    /// The fields searched by default; ScreenIndex is not among them.
    /// </summary>
    private static readonly string[] fields = new string[]
    {
        Indexer.FieldName.Template,
        Indexer.FieldName.Tag,
        Indexer.FieldName.Screen
    };

    public Query(SearchEngine engine)
    {
        this.engine = engine;
        this.analyzer = engine.Analyzer;
    }

    /// <summary>
    /// Returns true only when the parser accepts the text; any parse exception gives false.
    /// </summary>
    public bool IsValid(string searchText)
    {
        bool result = false;
        var queryParser = new QueryParser(LuceneVersion.LUCENE_48, "", this.analyzer);
        try
        {
            queryParser.Parse(searchText);
            result = true;
        }
        catch (Exception ex)
        {
            result = false;
        }
        return result;
    }

    public string LastTermLiteral(string lookingFor)
    {
        var queryParser = new QueryParser(LuceneVersion.LUCENE_48, "", this.analyzer);
        // Input goes through SearchCommand.EscapeSymbols before parsing; unlike IsValid, parse
        // exceptions propagate from here.
        lookingFor = SearchCommand.EscapeSymbols(lookingFor);
        var query = queryParser.Parse(lookingFor);
        var term = LastTerm(query);
        if (term != null)
        {
            return term.Text();
        }
        return string.Empty;
    }

    /// <summary>
    /// Walks to the rightmost term, recursing into the last clause of a boolean query and taking
    /// the last term of a phrase; other query types give null. For example, "dock ship" gives ship.
    /// </summary>
    private Term LastTerm(object query)
    {
        if (query is Term)
        {
            return query as Term;
        }
        if (query is TermQuery)
        {
            return GetTerm(query as TermQuery);
        }
        if (query is BooleanQuery)
        {
            var booleanQuery = query as BooleanQuery;
            if (booleanQuery != null && booleanQuery.Clauses.Count > 0)
            {
                var index = booleanQuery.Clauses.Count - 1;
                var clause = booleanQuery.Clauses[index];
                return LastTerm(clause.Query);
            }
        }
        if (query is PhraseQuery)
        {
            var phraseQuery = query as PhraseQuery;
            if (phraseQuery != null)
            {
                var terms = phraseQuery.GetTerms();
                if (terms != null && terms.Length > 0)
                {
                    return LastTerm(terms[terms.Length - 1]);
                }
            }
        }
        return null;
    }

    private Term GetTerm(TermQuery termQuery)
    {
        if (termQuery == null)
        {
            return null;
        }
        return termQuery.Term;
    }

    public List<Document> FindDocuments(string lookingFor, int topHits)
    {
        var list = new List<Document>();
        if (!string.IsNullOrEmpty(lookingFor))
        {
            // A new reader per call sees every committed change and is disposed after the search.
            var indexReader = DirectoryReader.Open(engine.Directory);

            var searcher = new IndexSearcher(indexReader);
            // Query text without a field prefix is matched against all three fields.
            var queryParser = new MultiFieldQueryParser(LuceneVersion.LUCENE_48, fields, this.analyzer);
            var query = queryParser.Parse(lookingFor);
            if (log.IsDebugEnabled)
            {
                log.Debug("searching for: " + query);
            }
            // No filter is used; at most topHits documents are returned, in score order.
            var topDocs = searcher.Search(query, null, topHits);
            foreach (var scoreDoc in topDocs.ScoreDocs)
            {
                var doc = searcher.Doc(scoreDoc.Doc);
                if (doc != null)
                {
                    list.Add(doc);
                }
            }
            indexReader.Dispose();
        }
        return list;
    }
}
