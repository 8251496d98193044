/*
 * Reads a smart card over a PC/SC connection that opens lazily on first use and is closed by
 * Dispose. File contents are fetched in chunks after selecting the card application, joined
 * together, and mapped by AutoMapper into the four records that make up MykadData.
 */
using AutoMapper;
using dralaria.lib.pcsc.apdu;
using dralaria.lib.pcsc.reader;
using dralaria.primitives;
using dralaria.primitives.server.exceptions;
using Microsoft.Extensions.Logging;
using unifiedcr.module.drivers.pcsc.map;
using unifiedcr.module.drivers.pcsc.models;

namespace unifiedcr.module.drivers.pcsc;

public class PcscApi:IPcscApi, IDisposable
{
    private readonly IMapper _mapper;

    private readonly ILogger _logger;
    private readonly string _readerName;
    private IPcsc _reader;

    internal IPcsc Reader
    {
        // Connecting on first get means the constructor never touches the reader; the setter swaps
        // in another connection.
        get => _reader ??= Pcsc.EstablishConnect(_readerName);
        set => _reader = value;
    }
    public PcscApi(string readerName,IMapper mapper,ILogger logger)
    {
        _readerName=readerName;
        _mapper = mapper;
        _logger=logger;
    }
    
    public async ValueTask<byte[]> GetUid(CancellationToken token)
    {
        // Returns control to the caller before the blocking reader call runs.
        await Task.Yield();
        _logger.LogDebug("Getting uid");
        return Reader.GetUid();
    }

    public async ValueTask<byte[]> ReadData(string key,byte block, CancellationToken token)
    {
        await Task.Yield();
        return Reader.GetData(key,block,true,16);
    }

    public async ValueTask<MykadData> ReadMykadData(CancellationToken token)
    {
        // Files 1 to 4 of the Person app are read in turn, and each read selects the app again.
        var personData=_mapper.Map<JPN_1_1>(await readMykadFile(CardApp.Person,1,token));
        var visualData=_mapper.Map<JPN_1_2>(await readMykadFile(CardApp.Person,2,token));
        var biometricData = _mapper.Map<JPN_1_3>(await readMykadFile(CardApp.Person,3,token));
        var locationData = _mapper.Map<JPN_1_4>(await readMykadFile(CardApp.Person, 4, token));
        
        return new MykadData(personData,visualData,biometricData,locationData);


    }
    /// <summary>
    /// fileNum indexes the length table directly: entry 0 is a zero placeholder, so files count
    /// from 1, and a larger number throws IndexOutOfRangeException.
    /// </summary>
    private async Task<byte[]> readMykadFile(CardApp app,int fileNum, CancellationToken token)
    {
        Reader.SelectApp(app);
        var fileLengths = getFileLengths(app);
        // Chunks hold at most 252 bytes, so file 1 (459 bytes) is read as 252 bytes at offset 0,
        // then 207 bytes at offset 252.
        byte splitLength = 252;
        using var stream =new MemoryStream();
        var splitOffset = 0;
        while (splitOffset < fileLengths[fileNum])
        {

            if (splitOffset + splitLength > fileLengths[fileNum])
            {
                splitLength = (byte)(fileLengths[fileNum] - splitOffset);
            }

            var data=Reader.ReadData(fileNum, splitOffset, splitLength);
            
            // Skips the two trailing status bytes of each response.
            await stream.WriteAsync(data, 0,data.Length-2, token);
            splitOffset += splitLength;
        }

        return stream.ToArray();
    }

    private int[] getFileLengths( CardApp app)
    {
       switch (app)
       {
            case CardApp.Person:
               return [0,
                    459,//0001
                    4011, //0002
                    1227, //0003
                    171, //0004
                    43,//0005
                    43,//0006
                    ];
            case CardApp.Kesihatan:
                return [
                    0,
                    427,//0001
                ];
            case CardApp.Asb:
                return [
                    0,
                    43,//0001
                    43,//0002
                    43,//0003
                    43,//0004

                ];
            default: throw new CoreException("Wrong file",CoreError.NotFound);
       }
    }

    public void Dispose()
    {
        // There is nothing to release if no connection was opened.
        _reader?.Dispose();
    }
}
